/*
 * Builds WPF visuals asynchronously for tag and folder displays, and exposes tree-node wrappers
 * along with the debugger views that show them. Each small sealed class is one step of an F# async
 * workflow. Return classes end a workflow by passing a stored value to the activation's success
 * continuation. Bind classes run one computation and feed its result to the next step. For a
 * folder, FolderImageFactory creates an Image and starts a directory-exists check.
 * FolderImageAsync then takes the result, FolderIconAsync picks a system icon or the generic
 * folder icon, and ApplyImageSource puts that icon into the same Image.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Image = System.Windows.Controls.Image;
using TreeView = System.Windows.Controls.TreeView;

public static partial class mainSplit2 {
    public abstract partial class virtualTreeNode : IEquatable<virtualTreeNode>, IStructuralEquatable {
        public partial class TreeViewItemNode : virtualTreeNode {
            /// <summary>
            /// Read-only access to the TreeViewItem held in this node's item field, which is also
            /// what TreeViewItemNodeDebugView reads.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public TreeViewItem Item {
                [DebuggerNonUserCode]
                get {
                    return item;
                }
            }
        }

        /// <summary>
        /// Tree node case that wraps a whole TreeView rather than a single item. In the debugger it
        /// is shown through TreeViewNodeDebugView, with the summary string returned by
        /// __DebugDisplay.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(TreeViewNodeDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class TreeViewNode : virtualTreeNode {
            /// <summary>
            /// Hidden from the debugger so the wrapped TreeView appears only once, through the Item
            /// property of the node or its debug view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TreeView item;

            /// <summary>
            /// DynamicDependency tells the .NET trimmer to keep the public and non-public fields
            /// and properties of virtualTreeNode, which this constructor relies on.
            /// </summary>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(virtualTreeNode))]
            [DebuggerNonUserCode]
            internal TreeViewNode(TreeView item) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public TreeView Item {
                [DebuggerNonUserCode]
                get {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for TreeViewItemNode: it shows the node as a single Item property, read
        /// straight from the node's item field.
        /// </summary>
        [SpecialName]
        internal class TreeViewItemNodeDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal virtualTreeNode.TreeViewItemNode _obj;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(virtualTreeNode))]
            [DebuggerNonUserCode]
            public TreeViewItemNodeDebugView(TreeViewItemNode obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public TreeViewItem Item {
                [DebuggerNonUserCode]
                get {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for TreeViewNode, built the same way as TreeViewItemNodeDebugView but
        /// exposing the wrapped TreeView.
        /// </summary>
        [SpecialName]
        internal class TreeViewNodeDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal virtualTreeNode.TreeViewNode _obj;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(virtualTreeNode))]
            [DebuggerNonUserCode]
            public TreeViewNodeDebugView(TreeViewNode obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public TreeView Item {
                [DebuggerNonUserCode]
                get {
                    return _obj.item;
                }
            }
        }
    }

    /// <summary>
    /// Final step of the workflow from TabbleSquareBuilder: it completes the activation with the
    /// prepared square element, so whoever awaits the async receives it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnElement2 : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal ReturnElement2(FrameworkElement value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Produces an async that yields a square control coloured with the text colour from Data. The
    /// control is built when Invoke runs, not when the returned async is started.
    /// </summary>
    [Serializable]
    internal sealed class TabbleSquareBuilder : FSharpFunc<Unit, FSharpAsync<FrameworkElement>> {
        public Tabbles_decl.initTabbleElementData Data;

        [DebuggerNonUserCode]
        internal TabbleSquareBuilder(Tabbles_decl.initTabbleElementData data) {
            this.Data = data;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit _arg1) {
            var sq0 = new TaggerLibCSharp.ucTabbleSquare();
            // Converts the stored colour to a WPF colour. Freezing the brush makes it
            // unmodifiable, so later code cannot change the fill that this square shares.
            var b = new SolidColorBrush(Tabbles_decl.windowsColorOfColor(Data.uiuTextColor));
            b.Freeze();
            sq0.rect.Fill = b;
            // Upcast so the value fits the FrameworkElement result type that ReturnElement2 and
            // its callers expect.
            var sq = (FrameworkElement)sq0;
            return AsyncPrimitives.MakeAsync(new ReturnElement2(sq));
        }
    }

    /// <summary>
    /// Runs a unit-returning computation first, then calls binder with unit to get the
    /// element-producing async. Success or failure of that second async decides the outcome for
    /// ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindElementAsync : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

        [DebuggerNonUserCode]
        internal BindElementAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Ends an element workflow by passing value to ctxt's success continuation. It has the same
    /// shape as ReturnElement2 and ReturnImageElement.
    /// </summary>
    [Serializable]
    internal sealed class ReturnElementResult : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal ReturnElementResult(FrameworkElement value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Return step for image sources, used by BitmapToImageSource when no bitmap was found and the
    /// generic icon is returned.
    /// </summary>
    [Serializable]
    internal sealed class ReturnImageSource : FSharpFunc<AsyncActivation<ImageSource>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ImageSource value;

        [DebuggerNonUserCode]
        internal ReturnImageSource(ImageSource value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageSource> ctxt) {
            return AsyncActivation<ImageSource>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Return step used by BitmapToImageSource when a bitmap is present, completing the workflow
    /// with that bitmap.
    /// </summary>
    [Serializable]
    internal sealed class ReturnImageSourceResult : FSharpFunc<AsyncActivation<ImageSource>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ImageSource value;

        [DebuggerNonUserCode]
        internal ReturnImageSourceResult(ImageSource value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageSource> ctxt) {
            return AsyncActivation<ImageSource>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Turns an optional bitmap into an image-source async. Some gives the bitmap itself, and None
    /// falls back to the small generic folder icon.
    /// </summary>
    [Serializable]
    internal sealed class BitmapToImageSource : FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<ImageSource>> {
        /// <summary>
        /// The class holds no fields, so one shared instance serves every call; FolderIconAsync
        /// passes this instance as its binder.
        /// </summary>
        internal static readonly BitmapToImageSource Instance;

        static BitmapToImageSource() {
            Instance = new BitmapToImageSource();
        }

        [DebuggerNonUserCode]
        internal BitmapToImageSource() { }

        public override FSharpAsync<ImageSource> Invoke(FSharpOption<BitmapSource> x) {
            ImageSource so;
            // An F# None option is represented as null, so this branch is the Some case.
            if (x != null) {
                so = x.Value;
                return AsyncPrimitives.MakeAsync(new ReturnImageSourceResult(so));
            }
            // None case: for example, when iconOfPath finds no icon, the folder still gets the
            // generic small icon instead of an empty image.
            so = Globals.gIconFolderGenericWindowsSmall;
            return AsyncPrimitives.MakeAsync(new ReturnImageSource(so));
        }
    }

    /// <summary>
    /// Runs the optional-bitmap lookup and passes its result to binder, which in this file is
    /// BitmapToImageSource.
    /// </summary>
    [Serializable]
    internal sealed class BindBitmapImage : FSharpFunc<AsyncActivation<ImageSource>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<BitmapSource>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<ImageSource>> binder;

        [DebuggerNonUserCode]
        internal BindBitmapImage(
            FSharpAsync<FSharpOption<BitmapSource>> computation,
            FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<ImageSource>> binder
        ) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageSource> ctxt) {
            return AsyncPrimitives.Bind<ImageSource, FSharpOption<BitmapSource>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Return step for FolderIconAsync's branch where diresi is false. It completes with the
    /// generic folder icon without any lookup.
    /// </summary>
    [Serializable]
    internal sealed class ReturnDefaultImage : FSharpFunc<AsyncActivation<ImageSource>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ImageSource value;

        [DebuggerNonUserCode]
        internal ReturnDefaultImage(ImageSource value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageSource> ctxt) {
            return AsyncActivation<ImageSource>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Chooses the icon source for a folder, based on diresi, which comes from the directory-exists
    /// check in FolderImageFactory.
    /// </summary>
    [Serializable]
    internal sealed class FolderIconAsync : FSharpFunc<Unit, FSharpAsync<ImageSource>> {
        public Tabbles_decl.logicalFolderShortcut foldPath;

        public bool diresi;

        [DebuggerNonUserCode]
        internal FolderIconAsync(Tabbles_decl.logicalFolderShortcut foldPath, bool diresi) {
            this.foldPath = foldPath;
            this.diresi = diresi;
        }

        public override FSharpAsync<ImageSource> Invoke(Unit unitVar) {
            // When diresi is true, the icon is fetched for lfPath, and a missing result still
            // resolves to the generic icon through BitmapToImageSource.
            if (diresi) {
                var uo =
                    Misc0.iconOfPath(foldPath.lfPath, true, true, false);
                var x = BitmapToImageSource.Instance;
                return AsyncPrimitives.MakeAsync(new BindBitmapImage(uo, x));
            }

            // When diresi is false, no icon lookup is made; the generic small folder icon is used
            // directly.
            var so = Globals.gIconFolderGenericWindowsSmall;
            return AsyncPrimitives.MakeAsync(new ReturnDefaultImage(so));
        }
    }

    /// <summary>
    /// Ends the folder workflow by passing the Image, already filled in by ApplyImageSource, as the
    /// final element.
    /// </summary>
    [Serializable]
    internal sealed class ReturnImageElement : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal ReturnImageElement(FrameworkElement value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Last step for a folder: it applies the chosen icon to the Image that FolderImageFactory
    /// created and returns that same control.
    /// </summary>
    [Serializable]
    internal sealed class ApplyImageSource : FSharpFunc<ImageSource, FSharpAsync<FrameworkElement>> {
        public Image Control;

        [DebuggerNonUserCode]
        internal ApplyImageSource(Image control) {
            this.Control = control;
        }

        public override FSharpAsync<FrameworkElement> Invoke(ImageSource so) {
            // This changes the shared Image in place, so the element returned is the same instance
            // that was created before the directory check.
            Control.Source = so;
            // Fixed 16 by 16 size, which holds whether the source is a looked-up icon or the
            // generic one.
            Control.Width = 16.0;
            Control.Height = 16.0;
            var im2 = (FrameworkElement)Control;
            return AsyncPrimitives.MakeAsync(new ReturnImageElement(im2));
        }
    }

    /// <summary>
    /// Runs the icon-source async and passes the resulting ImageSource to ApplyImageSource.
    /// </summary>
    [Serializable]
    internal sealed class BindImageSource : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ImageSource> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ImageSource, FSharpAsync<FrameworkElement>> binder;

        [DebuggerNonUserCode]
        internal BindImageSource(
            FSharpAsync<ImageSource> computation,
            FSharpFunc<ImageSource, FSharpAsync<FrameworkElement>> binder
        ) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncPrimitives.Bind<FrameworkElement, ImageSource>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Called with the directory-exists result. It builds the rest of the workflow: icon selection
    /// followed by applying the icon to Control.
    /// </summary>
    [Serializable]
    internal sealed class FolderImageAsync : FSharpFunc<bool, FSharpAsync<FrameworkElement>> {
        public Tabbles_decl.logicalFolderShortcut foldPath;

        public Image Control;

        [DebuggerNonUserCode]
        internal FolderImageAsync(Tabbles_decl.logicalFolderShortcut foldPath, Image control) {
            this.foldPath = foldPath;
            this.Control = control;
        }

        public override FSharpAsync<FrameworkElement> Invoke(bool diresi) {
            // Delay defers FolderIconAsync.Invoke until this bound workflow runs, so no icon
            // lookup starts while the workflow is only being built.
            var FSDC =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FolderIconAsync(foldPath, diresi));
            var x = new ApplyImageSource(Control);
            return AsyncPrimitives.MakeAsync(new BindImageSource(FSDC, x));
        }
    }

    /// <summary>
    /// Runs the directory-exists async and passes its bool to FolderImageAsync as diresi.
    /// </summary>
    [Serializable]
    internal sealed class BindDirectoryCheck : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<FrameworkElement>> binder;

        [DebuggerNonUserCode]
        internal BindDirectoryCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FrameworkElement>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) {
            return AsyncPrimitives.Bind<FrameworkElement, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the folder-image workflow. Trace: if directoryExists gives false,
    /// FolderIconAsync picks the generic icon, and ApplyImageSource returns a 16 by 16 Image
    /// showing it.
    /// </summary>
    [Serializable]
    internal sealed class FolderImageFactory : FSharpFunc<Unit, FSharpAsync<FrameworkElement>> {
        public Tabbles_decl.logicalFolderShortcut foldPath;

        [DebuggerNonUserCode]
        internal FolderImageFactory(Tabbles_decl.logicalFolderShortcut foldPath) {
            this.foldPath = foldPath;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar) {
            // Created when Invoke runs and kept by FolderImageAsync, so every later step works on
            // this one control.
            var im = new Image();
            // The check is only started by the bind below; its bool result decides whether a real
            // icon lookup is tried.
            var FSDC = DriveLogger.directoryExists(foldPath.lfPath);
            var x = new FolderImageAsync(foldPath, im);
            return AsyncPrimitives.MakeAsync(new BindDirectoryCheck(FSDC, x));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored element computation unchanged, which lets
    /// an existing async serve where a unit-to-async function is needed.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation6 : FSharpFunc<Unit, FSharpAsync<FrameworkElement>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrameworkElement> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation6(FSharpAsync<FrameworkElement> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0) {
            return computation2;
        }
    }
}
