/*
 * Declares an item with an object key, string value and image, plus optional parent and decimal
 * sort interfaces.
 */
namespace FastReport.Reporting.Shared {
    public interface IKeyValue {
        object Key { get; }
        string Value { get; }
        System.Drawing.Image Image { get; }
    }

    public interface IKeyValueParent {
        IKeyValue Parent { get; }
    }

    public interface IKeyValueSort : IKeyValue {
        decimal Sort { get; }
    }
}
