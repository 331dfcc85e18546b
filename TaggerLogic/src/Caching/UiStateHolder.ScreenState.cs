/*
 * Holds process-wide UI and runtime state as static fields of one class, all set once by the
 * static constructor before any member is first read. Most fields start empty (null, zero, false,
 * the origin point or an empty clipboard) and are filled in elsewhere. The mutable ones can be
 * reassigned by any code in the assembly, so readers should not assume they keep their initial
 * values. The seven memory-mapped-file fields are readonly references to F# ref cells, so each
 * cell is fixed but its contents can be swapped.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Caching
{
    internal static class UiStateHolder
    {
        /// <summary>
        /// Alpha 255, so this colour is fully opaque, unlike TransparentColor below, whose four
        /// channels are all zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly System.Windows.Media.Color HighlightColor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly System.Windows.Media.Color TransparentColor;

        /// <summary>
        /// The readonly field cannot point at another cell, but the cell's Value can still be set.
        /// The same holds for the six fields below, and each cell starts holding a null file.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> PrimaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> SecondaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> TertiaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> QuaternaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> QuinaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> SenaryMapFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile> SeptenaryMapFile;

        /// <summary>
        /// Both start null and nothing here creates a thread or a host, so reading them before
        /// something else assigns them gives null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Threading.Thread WorkerThread;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.ServiceModel.Web.WebServiceHost ServiceHost;

        /// <summary>
        /// Computed once as 96 / 1.5, which is 64.0, and readonly afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly double DpiScaleFactor;

        /// <summary>
        /// Starts true, unlike IsDragging, which starts false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static bool IsReady;

        /// <summary>
        /// Looked up once, through Tabbles_decl.sd on the resource string, during static
        /// construction. It keeps that value for the life of the process.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string CanceledMessage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Controls.Button ActionButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static double ScrollLimit;

        /// <summary>
        /// Starts at the Cl_empty case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Tabbles_logic.clipboard ClipboardState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static bool IsDragging;

        /// <summary>
        /// The only UI element the constructor creates. A WPF MenuItem belongs to the thread that
        /// created it, so it can only be used from whichever thread first touched this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly System.Windows.Controls.MenuItem ContextMenuItem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Controls.DockPanel MainDockPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Controls.DockPanel SideDockPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Controls.ScrollViewer CanvasScrollViewer;

        /// <summary>
        /// Both points start at (0, 0), so a drag read before any mouse input shows zero movement.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Point DragStartPoint;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static System.Windows.Point DragCurrentPoint;

        /// <summary>
        /// Starts at the Sac_non_animato_non_mouse_over case, with both offsets below at 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Tabbles_logic.stato_animazione_croce_1_piano CrossAnimationMode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static double AnimationOffsetX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static double AnimationOffsetY;

        /// <summary>
        /// Delay does not call WndQuickTagGuard.Instance now. The function runs only when this
        /// async is started, and again on each start, because an F# async describes work rather
        /// than holding a running task.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> DelayedStartup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ItemCount;

        /// <summary>
        /// Runs once, before the first access to any member. If anything here throws, every later
        /// access to the class throws TypeInitializationException.
        /// </summary>
        static UiStateHolder()
        {
            HighlightColor = System.Windows.Media.Color.FromArgb((byte)255, (byte)232, (byte)247, (byte)255);
            TransparentColor = System.Windows.Media.Color.FromArgb((byte)0, (byte)0, (byte)0, (byte)0);
            PrimaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            SecondaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            TertiaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            QuaternaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            QuinaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            SenaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            SeptenaryMapFile = new FSharpRef<System.IO.MemoryMappedFiles.MemoryMappedFile>((System.IO.MemoryMappedFiles.MemoryMappedFile)null);
            WorkerThread = null;
            ServiceHost = null;
            DpiScaleFactor = 96d / 1.5;
            IsReady = true;
            CanceledMessage = Tabbles_decl.sd(TaggerLibCSharp.Resource1.canceled);
            ActionButton = null;
            // Initial value only; the field is mutable and can be changed later.
            ScrollLimit = 15500d;
            ClipboardState = Tabbles_logic.clipboard.Cl_empty;
            IsDragging = false;
            ContextMenuItem = new System.Windows.Controls.MenuItem();
            MainDockPanel = null;
            SideDockPanel = null;
            CanvasScrollViewer = null;
            DragStartPoint = new System.Windows.Point(0d, 0d);
            DragCurrentPoint = new System.Windows.Point(0d, 0d);
            CrossAnimationMode = Tabbles_logic.stato_animazione_croce_1_piano.Sac_non_animato_non_mouse_over;
            AnimationOffsetX = 0d;
            AnimationOffsetY = 0d;
            // Stored unstarted, so building the class triggers no startup work.
            DelayedStartup = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)Tabbles_logic.WndQuickTagGuard.Instance);
        }
    }
}
