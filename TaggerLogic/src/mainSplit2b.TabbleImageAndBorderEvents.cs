/*
 * Supplies the function objects and event bridges that build tabble images and wire mouse and drag
 * events onto tabble items in the file panel. The builder classes take a ball or square control,
 * call CreateTabbleImageFactory with the panel and tabble they hold, and wrap the curried
 * two-double result so each stage hands back a wrapper object. Adder/Remover pairs attach or
 * detach a given delegate on one held element, and the Converter/Factory singletons turn a curried
 * F# callback into a WPF delegate through a bridge object whose Invoke passes both event arguments
 * on. The handler classes hold the item state their callback reads: a click starts an async
 * action, hover tints the background, and another copies selection state. The last types build a
 * finished async unit and forward a ref cell to callRef.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using PdfiumViewer;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using static Tabbles_decl;
using TaggerLibCSharp;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class mainSplit2b
{
    /// <summary>
    /// Curried function of two doubles that yields an Image; the first double is applied to the
    /// held factory at once, and the second is left to the ImageSizeFunc wrapper.
    /// </summary>
    [Serializable]
    internal sealed class CurriedImageFactory : FSharpFunc<double, FSharpFunc<double, Image>>
    {
        /// <summary>
        /// Factory produced by CreateTabbleImageFactory for a ball control; it is set once by the
        /// constructor and only read afterwards.
        /// </summary>
        public FSharpFunc<double, FSharpFunc<double, Image>> innerFactory;

        internal CurriedImageFactory(FSharpFunc<double, FSharpFunc<double, Image>> innerFactory)
        {
            this.innerFactory = innerFactory;
        }

        /// <summary>
        /// Applies only the first double and returns a new function object, so no Image exists
        /// until the second double is supplied.
        /// </summary>
        public override FSharpFunc<double, Image> Invoke(double arg10)
        {
            FSharpFunc<double, Image> func = this.innerFactory.Invoke(arg10);
            return new mainSplit2b.ImageSizeFunc(func);
        }
    }

    /// <summary>
    /// Given a ucTabbleBall, returns a two-double image factory bound to the file panel and tabble
    /// captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class TabbleImageBallBuilder : FSharpFunc<ucTabbleBall, FSharpFunc<double, FSharpFunc<double, Image>>>
    {
        /// <summary>
        /// Panel and tabble are captured together so every ball passed to Invoke is paired with the
        /// same panel and tabble.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel filePanel;

        public Tabbles_decl.phTabble tabble;

        internal TabbleImageBallBuilder(wnd_file_panel filePanel, Tabbles_decl.phTabble tabble)
        {
            this.filePanel = filePanel;
            this.tabble = tabble;
        }

        public override FSharpFunc<double, FSharpFunc<double, Image>> Invoke(ucTabbleBall arg00)
        {
            // The ball control becomes the third argument, after the panel and tabble, to the
            // shared CreateTabbleImageFactory.
            FSharpFunc<double, FSharpFunc<double, Image>> func = mainSplit2b.CreateTabbleImageFactory(this.filePanel, this.tabble, arg00);
            return new mainSplit2b.CurriedImageFactory(func);
        }
    }

    /// <summary>
    /// Final stage for square controls: it holds the factory already given its first double and
    /// forwards the second.
    /// </summary>
    [Serializable]
    internal sealed class ImageFromSizeFunc : FSharpFunc<double, Image>
    {
        public FSharpFunc<double, Image> innerImageFunc;

        internal ImageFromSizeFunc(FSharpFunc<double, Image> innerImageFunc)
        {
            this.innerImageFunc = innerImageFunc;
        }

        /// <summary>
        /// Supplying this last double produces the Image; nothing is cached, so each call asks the
        /// inner function again.
        /// </summary>
        public override Image Invoke(double arg20)
        {
            return this.innerImageFunc.Invoke(arg20);
        }
    }

    /// <summary>
    /// Counterpart of CurriedImageFactory for square controls; it ends in ImageFromSizeFunc instead
    /// of ImageSizeFunc.
    /// </summary>
    [Serializable]
    internal sealed class CurriedImageFactoryInner : FSharpFunc<double, FSharpFunc<double, Image>>
    {
        public FSharpFunc<double, FSharpFunc<double, Image>> innerFactory;

        internal CurriedImageFactoryInner(FSharpFunc<double, FSharpFunc<double, Image>> innerFactory)
        {
            this.innerFactory = innerFactory;
        }

        public override FSharpFunc<double, Image> Invoke(double arg10)
        {
            FSharpFunc<double, Image> func = this.innerFactory.Invoke(arg10);
            return new mainSplit2b.ImageFromSizeFunc(func);
        }
    }

    /// <summary>
    /// Same shape as TabbleImageBallBuilder, but it takes a ucTabbleSquare and passes it to the
    /// same image factory.
    /// </summary>
    [Serializable]
    internal sealed class TabbleImageSquareBuilder : FSharpFunc<ucTabbleSquare, FSharpFunc<double, FSharpFunc<double, Image>>>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;

        public Tabbles_decl.phTabble tabble;

        internal TabbleImageSquareBuilder(wnd_file_panel filePanel, Tabbles_decl.phTabble tabble)
        {
            this.filePanel = filePanel;
            this.tabble = tabble;
        }

        public override FSharpFunc<double, FSharpFunc<double, Image>> Invoke(ucTabbleSquare arg00)
        {
            FSharpFunc<double, FSharpFunc<double, Image>> func = mainSplit2b.CreateTabbleImageFactory(this.filePanel, this.tabble, arg00);
            return new mainSplit2b.CurriedImageFactoryInner(func);
        }
    }

    /// <summary>
    /// Subscribes whatever delegate it receives to MouseLeftButtonDown on the captured Border, so
    /// one instance serves any number of handlers.
    /// </summary>
    [Serializable]
    internal sealed class BorderLeftMouseDownAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderLeftMouseDownAdder(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            // Null is how F# represents the unit value, so this is the normal way to return unit.
            return null;
        }
    }

    /// <summary>
    /// Removal only takes effect for a delegate equal to one that was added earlier; otherwise the
    /// border's handler list stays as it was.
    /// </summary>
    [Serializable]
    internal sealed class BorderLeftMouseDownRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderLeftMouseDownRemover(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so it can be exposed as a method matching the
    /// MouseButtonEventHandler signature.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseButtonHandlerBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonHandlerBridge(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call instead of first building the
            // partially applied function for the sender.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried (sender, args) F# function into a WPF MouseButtonEventHandler by way of a
    /// new bridge per call.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // Each call creates a separate bridge, so two conversions of the same callback give
            // delegates that need not compare equal, which matters when the remover must later
            // match the exact delegate.
            return new MouseButtonEventHandler(new mainSplit2b.MouseButtonHandlerBridge(callback).Invoke);
        }

        /// <summary>
        /// The converter stores no state, so one shared instance is enough.
        /// </summary>
        internal static readonly mainSplit2b.MouseButtonHandlerConverter Instance = new mainSplit2b.MouseButtonHandlerConverter();
    }

    /// <summary>
    /// Click handler state: the panel, the user data and the tabble item are held so the async
    /// click action receives all three.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TabbleClickHandler
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;

        public Tabbles_decl.userData uid;

        public TaggerLibCSharp.tabble_text_for_file_item tabbleItem;

        public TabbleClickHandler(wnd_file_panel filePanel, Tabbles_decl.userData uid, tabble_text_for_file_item tabbleItem)
        {
            this.filePanel = filePanel;
            this.uid = uid;
            this.tabbleItem = tabbleItem;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Marking the routed event handled stops it from bubbling further, so enclosing
            // elements do not also react to this click.
            ea.Handled = true;
            // The async action is only built here; nothing runs until it is started on the next
            // line.
            FSharpAsync<Unit> async = mainSplit2b.left_mouse_clicked_on_some_part_of_tabble_compact(this.tabbleItem, ea, this.filePanel, this.uid);
            // StartImmediate begins the workflow on the calling UI thread and runs it
            // synchronously up to its first asynchronous wait; it is wrapped in
            // Misc.catchAsyncExcAndShowCrashExceptCanceled before starting, and no cancellation
            // token is passed.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(async), null);
        }
    }

    /// <summary>
    /// Adds a MouseEnter delegate to the held Border; it pairs with BorderMouseEnterRemover.
    /// </summary>
    [Serializable]
    internal sealed class BorderMouseEnterAdder : FSharpFunc<MouseEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderMouseEnterAdder(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a MouseEnter delegate from the held Border, which is needed to undo what
    /// BorderMouseEnterAdder attached.
    /// </summary>
    [Serializable]
    internal sealed class BorderMouseEnterRemover : FSharpFunc<MouseEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderMouseEnterRemover(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges a curried F# callback to the MouseEventHandler signature; MouseEventHandlerConverter
    /// creates it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseEventBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public MouseEventBridge(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter from a curried F# mouse callback to a MouseEventHandler, shared through
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseEventHandlerConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new mainSplit2b.MouseEventBridge(callback).Invoke);
        }

        internal static readonly mainSplit2b.MouseEventHandlerConverter Instance = new mainSplit2b.MouseEventHandlerConverter();
    }

    /// <summary>
    /// Hover highlight for a tabble item: it changes only the background of the item's click
    /// border.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TabbleHoverHighlighter
    {
        public TaggerLibCSharp.tabble_text_for_file_item tabbleItem;

        public TabbleHoverHighlighter(tabble_text_for_file_item tabbleItem)
        {
            this.tabbleItem = tabbleItem;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            // A selected item keeps its current background, so hovering cannot hide the selection
            // look.
            if (this.tabbleItem.m_selected)
            {
                return;
            }
            // The string is parsed as a #AARRGGBB color, so the first byte is alpha and the
            // resulting white is partly transparent over what lies beneath.
            Color color = (Color)ColorConverter.ConvertFromString("#70ffffff");
            // A new brush is created on each hover; nothing here restores the old background, so
            // that has to be done elsewhere.
            this.tabbleItem.border_click.Background = new SolidColorBrush(color);
        }
    }

    /// <summary>
    /// Adds a MouseLeave delegate to the held Border; it pairs with BorderMouseLeaveRemover.
    /// </summary>
    [Serializable]
    internal sealed class BorderMouseLeaveAdder : FSharpFunc<MouseEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderMouseLeaveAdder(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a MouseLeave delegate from the held Border, matching BorderMouseLeaveAdder.
    /// </summary>
    [Serializable]
    internal sealed class BorderMouseLeaveRemover : FSharpFunc<MouseEventHandler, Unit>
    {
        public Border eventTarget;

        internal BorderMouseLeaveRemover(Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridge with the same body as MouseEventBridge, built by MouseEventHandlerFactory.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseEventArgsBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public MouseEventArgsBridge(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a MouseEventHandler from a curried F# callback through MouseEventArgsBridge, one
    /// bridge per call.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseEventHandlerFactory()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new mainSplit2b.MouseEventArgsBridge(callback).Invoke);
        }

        internal static readonly mainSplit2b.MouseEventHandlerFactory Instance = new mainSplit2b.MouseEventHandlerFactory();
    }

    /// <summary>
    /// Mouse handler that brings one selection field of a tabble item into line with the other.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SelectionStateSync
    {
        public TaggerLibCSharp.tabble_text_for_file_item tabbleItem;

        public SelectionStateSync(tabble_text_for_file_item tabbleItem)
        {
            this.tabbleItem = tabbleItem;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            // Copies m_selected into istIsSelected and ignores sender and event data, so the
            // result depends only on the item's state when the event fires.
            this.tabbleItem.istIsSelected = this.tabbleItem.m_selected;
        }
    }

    /// <summary>
    /// Subscribes a drag-and-drop delegate to the Drop event of the tabble item itself, which is
    /// reached through its UIElement base.
    /// </summary>
    [Serializable]
    internal sealed class TabbleDropAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TaggerLibCSharp.tabble_text_for_file_item tabbleItem;

        internal TabbleDropAdder(tabble_text_for_file_item tabbleItem)
        {
            this.tabbleItem = tabbleItem;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            ((UIElement)this.tabbleItem).Drop += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes a Drop delegate from the tabble item; only a delegate equal to one added
    /// earlier is taken off.
    /// </summary>
    [Serializable]
    internal sealed class TabbleDropRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TaggerLibCSharp.tabble_text_for_file_item tabbleItem;

        internal TabbleDropRemover(tabble_text_for_file_item tabbleItem)
        {
            this.tabbleItem = tabbleItem;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            ((UIElement)this.tabbleItem).Drop -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges a curried F# callback of sender and DragEventArgs to the DragEventHandler signature.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DragEventArgsBridge
    {
        public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;

        public DragEventArgsBridge(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, DragEventArgs delegateArg1)
        {
            FSharpFunc<object, DragEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter producing a DragEventHandler per callback, shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class DragEventHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        internal DragEventHandlerConverter()
        {
        }

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler(new mainSplit2b.DragEventArgsBridge(callback).Invoke);
        }

        internal static readonly mainSplit2b.DragEventHandlerConverter Instance = new mainSplit2b.DragEventHandlerConverter();
    }

    /// <summary>
    /// Takes a ref cell that may hold a function of a ctInDbFormat list, a phTabble list and user
    /// data giving an async unit, and returns such a function.
    /// </summary>
    [Serializable]
    internal sealed class RefCallWrapper : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>
    {
        internal RefCallWrapper()
        {
        }

        public override FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>> mf)
        {
            // The ref cell itself is passed, not its current contents, and the result comes
            // straight from MiscBeforeDb.callRef.
            return MiscBeforeDb.callRef<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>(mf);
        }

        internal static readonly mainSplit2b.RefCallWrapper Instance = new mainSplit2b.RefCallWrapper();
    }

    /// <summary>
    /// Async step that reports success with the unit value as soon as it is activated, without
    /// doing any work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Null is passed as the result because unit is represented by null.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit2b.AsyncSuccessReturn Instance = new mainSplit2b.AsyncSuccessReturn();
    }

    /// <summary>
    /// Given unit, returns an async that finishes at once with unit, equivalent to an empty async
    /// block.
    /// </summary>
    [Serializable]
    internal sealed class AsyncMakerFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncMakerFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            // The single AsyncSuccessReturn instance is reused, so each call allocates only the
            // async wrapper.
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit2b.AsyncSuccessReturn.Instance);
        }

        internal static readonly mainSplit2b.AsyncMakerFunc Instance = new mainSplit2b.AsyncMakerFunc();
    }

}
