using System.Runtime.CompilerServices;

// The string table of this assembly is shared with the parts that call _garrovel_EncryptedStringManager.
[assembly: InternalsVisibleTo("TalraBex.Controller")]
[assembly: InternalsVisibleTo("TalraBex.DataModel")]
[assembly: InternalsVisibleTo("TalraBex.Dialogues")]
[assembly: InternalsVisibleTo("TalraBex.Common")]
[assembly: InternalsVisibleTo("TalraBex.Pagination")]
[assembly: InternalsVisibleTo("TalraBex.PageControlLib")]
[assembly: InternalsVisibleTo("TalraBex.ViewController")]
