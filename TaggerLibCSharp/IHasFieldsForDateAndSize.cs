using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A file item that shows the file's size and date.
    /// </summary>
    public interface IHasFieldsForDateAndSize
    {
        TextBlock lblSize { get; }

        TextBlock lblDate { get; }
    }
}
