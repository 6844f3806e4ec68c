using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TalraBex.DataModel
{
	/// <summary>
	/// A recorded command and the data that goes with it
	/// </summary>
	[Serializable]
	public class ScriptCommand
	{
        private eScriptCommand mCommand;
        private object mData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiCommand">The command</param>
        /// <param name="xiData">The data for the command</param>
        public ScriptCommand(eScriptCommand xiCommand, object xiData)
        {
            mCommand = xiCommand;
            mData = xiData;
        }

        /// <summary>
        /// Object used to lock the command list
        /// </summary>
        public static object SyncRoot = new object();

        private static string mFilename = "";
        private static bool mScriptingEnabled = false;

        [NonSerialized]
        private static ArrayList mCommandList = new ArrayList();

        /// <summary>
        /// The command
        /// </summary>
        public eScriptCommand Command
        {
            get
            {
                return mCommand;
            }
        }

        /// <summary>
        /// The data for the command
        /// </summary>
        public object Data
        {
            get
            {
                return mData;
            }
        }

        /// <summary>
        /// Adds a command to the recorded list, if scripting is enabled.
        /// For a file load the contents of the file are stored with the command.
        /// </summary>
        /// <param name="xiScriptCommand">The command to add</param>
        public static void AddCommandToList(ScriptCommand xiScriptCommand)
        {
            try
            {
                lock (SyncRoot)
                {
                    if (mScriptingEnabled)
                    {
                        if (xiScriptCommand.Command == eScriptCommand.LoadFile)
                        {
                            using (FileStream stream = new FileStream((string)xiScriptCommand.Data, FileMode.Open, FileAccess.Read))
                            {
                                long length = stream.Length;
                                byte[] contents = new byte[length];
                                stream.Read(contents, 0, (int)length);
                                xiScriptCommand.mData = contents;
                            }
                        }
                        mCommandList.Add(xiScriptCommand);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    mCommandList.Add(new ScriptCommand(eScriptCommand.ScriptFailure, ex.ToString()));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the recorded list to the given file
        /// </summary>
        /// <param name="xiFilename">The file to write to</param>
        public static void FlushList(string xiFilename)
        {
            try
            {
                if (mScriptingEnabled && xiFilename != "")
                {
                    FileInfo fileInfo = new FileInfo(xiFilename);
                    if (fileInfo.Directory.Exists)
                    {
                        using (FileStream stream = new FileStream(xiFilename, FileMode.Create))
                        {
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(stream, mCommandList);
                            stream.Flush();
                            stream.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads a recorded list from the given file
        /// </summary>
        /// <param name="xiFilename">The file to read</param>
        /// <returns>The list of commands</returns>
        public static ArrayList ReadList(string xiFilename)
        {
            object result = null;
            using (FileStream stream = new FileStream(xiFilename, FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new ScriptTypeBinder();
                result = formatter.Deserialize(stream);
                stream.Close();
            }
            return result as ArrayList;
        }

        /// <summary>
        /// Flag indicating whether commands are recorded
        /// </summary>
        public static bool ScriptingEnabled
        {
            get
            {
                return mScriptingEnabled;
            }
            set
            {
                mScriptingEnabled = value;
            }
        }

        /// <summary>
        /// The file name of the script
        /// </summary>
        public static string Filename
        {
            get
            {
                return mFilename;
            }
            set
            {
                mFilename = value;
            }
        }

        /// <summary>
        /// Limits the types that may be read back from a script to those of the stored state, and
        /// the holders in which the formatter writes a recorded Type (CreateObjectFromType) and a
        /// recorded command's PropertyInfo.
        /// </summary>
        public sealed class ScriptTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if ((typeName == "System.UnitySerializationHolder" || typeName == "System.Reflection.MemberInfoSerializationHolder") && new AssemblyName(assemblyName).Name == "mscorlib")
                {
                    return typeof(object).Assembly.GetType(typeName);
                }
                return new Objects.Project.StateTypeBinder().BindToType(assemblyName, typeName);
            }
        }
	}
}
