// The dialogues (007) read strings through this assembly's internal EncryptedStringManager.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TalraBex.Dialogues")]
