// The dialogues (TalraBex.Dialogues) read strings through this assembly's internal EncryptedStringManager.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TalraBex.Dialogues")]
