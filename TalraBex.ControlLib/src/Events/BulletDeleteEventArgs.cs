/*
 * Carries the read-only bullet involved in a delete as standard event data, so handlers learn
 * which bullet it is without being able to replace it. Construction and each read of Bullet write
 * a trace line.
 */
using System;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
    public class BulletDeleteEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor; there is no setter, so the bullet stays fixed for the life
        /// of these args.
        /// </summary>
        protected IBulletRO mBullet;

        public BulletDeleteEventArgs(IBulletRO xiBullet) : base()
        {
            Trace.Trace.Write(Trace.eTraceLevel.Low, "Entry: BulletDeleteEventArgs.BulletDeleteEventArgs()");

            mBullet = xiBullet;
			Trace.Trace.Write(Trace.eTraceLevel.Low, "Entry: BulletDeleteEventArgs.BulletDeleteEventArgs()");
        }

        #region Public Properties
            /// <summary>
            /// Public Property Bullet.
            /// </summary>
            public IBulletRO Bullet	
            {
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property Bullet");
                    return mBullet; 
                }
            }
            #endregion

    }
}
