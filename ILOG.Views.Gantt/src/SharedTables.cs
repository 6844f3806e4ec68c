/// <summary>
/// Holds two static Hashtable fields, null until assigned, reachable from anywhere in the assembly.
/// </summary>
internal class SharedTables {
    internal static System.Collections.Hashtable FirstTable;

    internal static System.Collections.Hashtable SecondTable;
}
