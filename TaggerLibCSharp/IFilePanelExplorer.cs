using System.Windows.Controls;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A window that shows the tag tree beside its files.
    /// </summary>
    public interface IFilePanelExplorer
    {
        TreeView treeView { get; }

        /// <summary>The window that explains where a dragged tag can be dropped, while it is open.</summary>
        FSharpOption<wnd_drag_explan> wndDragTabbleExplan { get; }
    }
}
