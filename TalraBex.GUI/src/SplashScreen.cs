using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI
{
    /// <summary>
    /// Form to display the Splash Screen at the start of the application
    /// </summary>
    public class SplashScreen : System.Windows.Forms.Form
    {


        public SplashScreen()
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.SplashScreen()");
            
            InitializeComponent();
        
            // The form starts fully transparent and fades in. Each 50 ms tick raises Opacity by
            // 0.05, so full opacity takes 20 ticks, about one second.
            this.Opacity = 0;
            // timer interval of every 50 milli-second
            this.mTimer.Interval = 50;
            // Starting of fade-in
            // mFadingIn flag set to true
            // mFadingOut flag set to false
            this.mFadingIn = true;
            this.mFadingOut = false;
            // mElapsedTime is set to 0
            this.mElapsedTime = 0;
            
            // Assembly returns the reference to the executing process
            Assembly assm = Assembly.GetExecutingAssembly();
            if (null != assm)
            {
                // Load the background image from the embedded resources.
                this.mPictureBox.BackgroundImage = Image.FromStream(assm.GetManifestResourceStream("TalraBex.GUI.Images.SplashScreen.png"));
                // The borderless form takes the image's size, so the image fills the whole window.
                ClientSize = mPictureBox.BackgroundImage.Size;
                mPictureBox.Size = mPictureBox.BackgroundImage.Size;
            }
            // Ticks are handled only once the form's message loop is running in ShowForm.
            mTimer.Start();
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.SplashScreen()");
        }

        /// <summary>
        /// for positioning the window
        /// </summary>
        private void SplashScreen_Load(object sender, System.EventArgs e)
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.SplashScreen_Load()");
            // This centres the form on the screen that contains the origin. For a 1920x1080 screen
            // and a 600x400 image, left is 660 and top is 340. It reads the static instance, which
            // ShowForm assigns before Application.Run raises Load.
            Rectangle bounds = Screen.GetBounds(new Point(0, 0));
            int left = bounds.Left + (bounds.Width - mSplashScreen.Width) / 2;
            int top = bounds.Top + (bounds.Height - mSplashScreen.Height) / 2;
            this.Location = new System.Drawing.Point(left, top);
            Trace.Write(eTraceLevel.ENTRY, "Exit: SplashScreen.SplashScreen_Load()");
        }

        /// <summary>
        /// Timer to decide when to show and when to hide the splash screen
        /// </summary>
        private void mTimer_Tick(object sender, System.EventArgs e)
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.mTimer_Tick()");

            //  mElapsedTime incremented by timer interval
            mElapsedTime += mTimer.Interval;

            // if fading in for longer than mMaxTime then switch to fading out
            if (this.mFadingIn && (mElapsedTime > mMaxTime))
            {
                // After mMaxTime (15000 ms, 300 ticks) with no CloseForm call, the splash switches
                // to fading out by itself.
                this.mFadingIn = false;
                this.mFadingOut = true;
            }


            // While fading in, Opacity rises to 1 and then stays there until fading out begins.
            if (this.mFadingIn || (mElapsedTime < mMinTime))
            {
                // fading in or less than min milliseconds elapsed
                if (this.Opacity < 1)
                {
                    this.Opacity += mOpacityIncrement;
                }
            }
            else if (this.mFadingOut || (mElapsedTime > mMaxTime))
            {
                // fading out or more than max milliseconds elapsed
                if (this.Opacity > 0)
                {
                    // Fading out takes about 20 ticks from full opacity. Close is called on the
                    // first tick after Opacity reaches 0.
                    this.Opacity -= mOpacityDecrement;
                }
                else
                {
                    // This form is the one passed to Application.Run, so closing it ends that loop
                    // and lets ShowForm return.
                    this.Close();
                }
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit: SplashScreen.mTimer_Tick()");
        }



        #region Splash Screen
        //
        // A modeless form that sits in the center of the screen. If this is the startup 
        // form, the program won't open this until after the startup screen is closed.
        //
        private static Thread mSplashThread;
        /// <summary>
        /// This is never reset to null, so ShowSplashScreen starts at most one splash per process,
        /// even after it has closed.
        /// </summary>
        private static SplashScreen mSplashScreen;
        private float mOpacityIncrement = .05f;
        private float mOpacityDecrement = .05f;
        /// <summary>
        /// This is the upper limit in milliseconds. The splash fades out after this even if
        /// CloseForm is never called.
        /// </summary>
        private int mMaxTime = 15000;  // Picture timer to display splash screen picture in milliseconds( max time) 
        private int mMinTime;          // Picture timer to display splash screen picture in milliseconds( min time) 

        //Flags for whether the form is fading in or fading out.
        private bool mFadingIn;
        private bool mFadingOut;
        private System.Windows.Forms.Timer mTimer;
        // container of the designer components
        private System.ComponentModel.IContainer components;

        // timer to show the splash screen up to the count
        private int mElapsedTime;
        private System.Windows.Forms.PictureBox mPictureBox;

        /// <summary>
        /// Dispose all the components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer was created inside components, so disposing them also stops the ticks.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mTimer = new System.Windows.Forms.Timer(this.components);
            this.mPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mTimer
            // 
            this.mTimer.Tick += new System.EventHandler(this.mTimer_Tick);
            // 
            // mPictureBox
            // 
            this.mPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mPictureBox.Name = "mPictureBox";
            this.mPictureBox.Size = new System.Drawing.Size(0, 0);
            this.mPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mPictureBox.TabIndex = 0;
            this.mPictureBox.TabStop = false;
            this.mPictureBox.Click += new System.EventHandler(this.mPictureBox_Click);
            // 
            // SplashScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.Controls.Add(this.mPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.Text = "SplashScreen";
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);
 
        }


        public static void ShowSplashScreen()
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.ShowSplashScreen()");

            // Make sure it's only launched once.
            if (mSplashScreen == null)
            {
                // Thread is an object (an instance of Thread) that represents the thread of program 
                // execution as it goes through the code.
                // Creates a new thread with a specified start value.

                mSplashThread = new Thread(new ThreadStart(ShowForm));
                // As a background thread, the splash does not keep the process alive if the
                // application exits first.
                mSplashThread.IsBackground = true;
                // Unless another ApartmentState has explicitly been set, threads in the 
                // .NET Framework are automatically initialized as MTAs
                mSplashThread.ApartmentState = ApartmentState.STA;
                // Sets the name of the thread.
                mSplashThread.Name = "SplashScreenThread";
                // Causes operating system to change the state of the current thread instance to ThreadState.Running.
                mSplashThread.Start();
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit: SplashScreen.ShowSplashScreen()");
        }

        /// <summary>
        /// This runs on the splash thread with its own message loop, separate from the main UI
        /// thread.
        /// </summary>
        private static void ShowForm()
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.ShowForm()");
            // Display splash screen
            mSplashScreen = new SplashScreen();
            
            // Process the operating system messages for a specific form - mSplashScreen.
            Application.Run(mSplashScreen);
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.ShowForm()");
        }


        /// <summary>
        /// This only sets the flags. The fade-out happens on the following ticks on the splash
        /// thread, so the form closes about a second later. If the splash thread has not yet
        /// created the form, nothing happens and the splash stays until mMaxTime.
        /// </summary>
        public static void CloseForm()
        {
            // dev entry of public method
            Trace.Write(eTraceLevel.ENTRY, "Entry: SplashScreen.CloseForm()");

            // Checks for null and whether it is disposed.
            if (mSplashScreen != null && !mSplashScreen.IsDisposed)
            {
                // An attempt to start - Fading out. 
                mSplashScreen.mFadingOut = true;
                // No attempt to start - Fading in.
                mSplashScreen.mFadingIn = false;
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit: SplashScreen.CloseForm()");
        }

        private void mPictureBox_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

    }
}
