/*
 * Declares lookup of named entries in a string argument array, as raw strings or typed with a
 * default.
 */
namespace FastReport.Reporting.Base {
    public interface IArguments {
        void SetArgs(string[] Args);
        bool Contains(string argument);
        T Get<T>(string argument, T defaultValue);
        string this[string argument] { get; }
    }
}
