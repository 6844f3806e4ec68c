// The tests reach the command-line handling and the tool wiring of the main form.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TalraBex.Tests")]
