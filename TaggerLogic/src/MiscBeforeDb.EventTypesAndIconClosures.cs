using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types, functions and closures of MiscBeforeDb that no file of the module held, written from
/// their callers and the closures around them.
/// </summary>
public static partial class MiscBeforeDb
{
    /// <summary>
    /// The result of looking for the stored thumbnail of a file.
    /// </summary>
    public abstract class thumb_trovato
    {
        public static thumb_trovato Tt_no { get; } = new _Tt_no();
        public static thumb_trovato NewTt_yes(BitmapImage item) => new Tt_yes(item);

        internal sealed class _Tt_no : thumb_trovato
        {
        }

        public sealed class Tt_yes : thumb_trovato
        {
            internal readonly BitmapImage item;

            internal Tt_yes(BitmapImage item)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The size an icon is asked for: large (tag 2) or small (tag 4). The other tags, which
    /// AuxIconAsync sizes by the view mode or as jumbo and medium, are not produced.
    /// </summary>
    public sealed class iconSize : FsStructural<iconSize>
    {
        private iconSize(int tag) : base(tag)
        {
        }

        public static iconSize Large { get; } = new iconSize(2);
        public static iconSize Small { get; } = new iconSize(4);
    }

    /// <summary>
    /// A change seen in the file system: a file created (path, when) or renamed (old path, new
    /// path, when).
    /// </summary>
    [Serializable]
    public abstract class fileSystemWatcherEvent
    {
        internal fileSystemWatcherEvent()
        {
        }

        public static fileSystemWatcherEvent NewFsweCreated(string item1, DateTime item2) => new FsweCreated(item1, item2);
        public static fileSystemWatcherEvent NewFsweRenamed(string item1, string item2, DateTime item3) => new FsweRenamed(item1, item2, item3);

        public sealed class FsweCreated : fileSystemWatcherEvent
        {
            internal readonly string item1;
            internal readonly DateTime item2;

            internal FsweCreated(string item1, DateTime item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        public sealed class FsweRenamed : fileSystemWatcherEvent
        {
            internal readonly string item1;
            internal readonly string item2;
            internal readonly DateTime item3;

            internal FsweRenamed(string item1, string item2, DateTime item3)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }
        }
    }

    /// <summary>
    /// A file renamed a moment ago: its new path (NewPath) and when (RenameTime).
    /// </summary>
    public sealed class renameRecent
    {
        internal readonly string NewPath;
        internal readonly DateTime RenameTime;

        public renameRecent(string NewPath, DateTime RenameTime)
        {
            this.NewPath = NewPath;
            this.RenameTime = RenameTime;
        }
    }

    /// <summary>
    /// A file operation reported by the Explorer integration; the operation text as received.
    /// </summary>
    public sealed class explorerOpMove : FsStructural<explorerOpMove>
    {
        internal readonly string text;

        public explorerOpMove(string text) : base(0)
        {
            this.text = text;
        }
    }

    public sealed class explorerOpRename : FsStructural<explorerOpRename>
    {
        internal readonly string text;

        public explorerOpRename(string text) : base(0)
        {
            this.text = text;
        }
    }

    public sealed class explorerOpDelete : FsStructural<explorerOpDelete>
    {
        internal readonly string text;

        public explorerOpDelete(string text) : base(0)
        {
            this.text = text;
        }
    }

    public sealed partial class explorerOpNew : FsStructural<explorerOpNew>
    {
        internal readonly string text;

        public explorerOpNew(string text) : base(0)
        {
            this.text = text;
        }

        public string Text => text;
    }

    public abstract partial class explorerOp
    {
        internal partial class EopRenameDebugView
        {
            public explorerOpRename Item => _obj.item;
        }

        internal class EopNewDebugView
        {
            internal EopNew _obj;

            public EopNewDebugView(EopNew obj)
            {
                _obj = obj;
            }

            public explorerOpNew Item => _obj.item;
        }

        internal class DeleteOpCase
        {
            internal EopDelete _obj;

            public DeleteOpCase(EopDelete obj)
            {
                _obj = obj;
            }

            public explorerOpDelete Item => _obj.item;
        }
    }

    internal sealed partial class AsyncBindUnitToThumb
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<thumb_trovato>> binder;
    }

    /// <summary>
    /// Where the thumbnail of a file would be stored.
    /// </summary>
    internal sealed class ThumbPathFinder : FSharpFunc<Unit, FSharpOption<string>>
    {
        public fileInDbFormat FileEntry;

        internal ThumbPathFinder(fileInDbFormat fi)
        {
            this.FileEntry = fi;
        }

        public override FSharpOption<string> Invoke(Unit unitVar)
        {
            return thumbnail_path_of_file_path(FileEntry.fiPath);
        }
    }

    /// <summary>
    /// Loads the stored thumbnail (on the background thread), fully, so the file is not kept
    /// open.
    /// </summary>
    internal sealed class ThumbAfterBackground : FSharpFunc<Unit, FSharpAsync<thumb_trovato>>
    {
        public fileInDbFormat FileEntry;
        public string thpath;

        internal ThumbAfterBackground(fileInDbFormat fi, string thpath)
        {
            this.FileEntry = fi;
            this.thpath = thpath;
        }

        public override FSharpAsync<thumb_trovato> Invoke(Unit unitVar)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(thpath);
            bi.EndInit();
            bi.Freeze();
            return AsyncPrimitives.MakeAsync<thumb_trovato>(new ReturnThumbResult(thumb_trovato.NewTt_yes(bi)));
        }
    }

    /// <summary>
    /// Saves the bitmap as the JPEG thumbnail of the file, making the thumbnail folder first.
    /// </summary>
    internal sealed class ThumbnailWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat FileEntry;
        public BitmapSource Bitmap;

        internal ThumbnailWriter(fileInDbFormat fi, BitmapSource bs)
        {
            this.FileEntry = fi;
            this.Bitmap = bs;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string thumbFolder = Misc.getThumbnailFolder2();
            try
            {
                Directory.CreateDirectory(thumbFolder);
            }
            catch (Exception e)
            {
                return LogThumbnailDirError(thumbFolder, e);
            }
            try
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(Bitmap));
                using (FileStream fs = File.Create(thumbnail_path_of_file_path(FileEntry.fiPath).Value))
                {
                    encoder.Save(fs);
                }
            }
            catch (Exception e)
            {
                return LogThumbnailSaveErrorTwo(e);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The handle of the shell's thumbnail of the file, None when the shell has none.
    /// </summary>
    internal sealed class ShellThumbnailHandle : FSharpFunc<Unit, FSharpAsync<FSharpOption<IntPtr>>>
    {
        public fileInDbFormat SourceFile;
        public int sizePixelThumb;

        internal ShellThumbnailHandle(fileInDbFormat fi, int sizePixelThumb)
        {
            this.SourceFile = fi;
            this.sizePixelThumb = sizePixelThumb;
        }

        public override FSharpAsync<FSharpOption<IntPtr>> Invoke(Unit unitVar)
        {
            IntPtr h;
            try
            {
                h = WindowsThumbnailProvider.GetHBitmap(SourceFile.fiPath, sizePixelThumb, sizePixelThumb);
            }
            catch (Exception e) when (e is COMException || e is ArgumentException || e is FileNotFoundException)
            {
                h = IntPtr.Zero;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(h == IntPtr.Zero ? null : FSharpOption<IntPtr>.Some(h));
        }
    }

    /// <summary>
    /// Opens an image that only ImageMagick reads (a Photoshop file); None when it fails.
    /// </summary>
    internal sealed class MagickImageLoader : FSharpFunc<Unit, FSharpAsync<FSharpOption<ImageMagick.MagickImage>>>
    {
        public fileInDbFormat SourceFile;

        internal MagickImageLoader(fileInDbFormat fi)
        {
            this.SourceFile = fi;
        }

        public override FSharpAsync<FSharpOption<ImageMagick.MagickImage>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.TryWith(builder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<ImageMagick.MagickImage>>>.FromConverter(u =>
                    builder.Return(FSharpOption<ImageMagick.MagickImage>.Some(new ImageMagick.MagickImage(SourceFile.fiPath))))),
                FSharpFunc<Exception, FSharpAsync<FSharpOption<ImageMagick.MagickImage>>>.FromConverter(LogImageMagickError));
        }
    }

    /// <summary>
    /// The icon of the file or folder at the given pixel size, paired with false: it is an icon,
    /// not a thumbnail.
    /// </summary>
    internal sealed class IconWithFlagAsync : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public fileInDbFormat FileEntry;
        public int sizPixel;

        internal IconWithFlagAsync(fileInDbFormat fi, int sizPixel)
        {
            this.FileEntry = fi;
            this.sizPixel = sizPixel;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar)
        {
            c_icon_of_path.IconOrThumbSize size = sizPixel >= 87 ? c_icon_of_path.IconOrThumbSize.Jumbo
                : sizPixel >= 48 ? c_icon_of_path.IconOrThumbSize.Large
                : sizPixel >= 24 ? c_icon_of_path.IconOrThumbSize.Medium
                : c_icon_of_path.IconOrThumbSize.Small;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(iconOfPathSized(size, FileEntry.fiPath, true), FSharpFunc<ImageSource, FSharpAsync<Tuple<ImageSource, bool>>>.FromConverter(img =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new Tuple<ImageSource, bool>(img, false))));
        }
    }

    /// <summary>
    /// The shell's icon of a path at a size; a path the shell cannot read gets the generic icon.
    /// </summary>
    internal static FSharpAsync<ImageSource> iconOfPathSized(c_icon_of_path.IconOrThumbSize size, string pathFull, bool accedoAlDisco)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.TryWith(builder.Delay(FSharpFunc<Unit, FSharpAsync<ImageSource>>.FromConverter(u =>
                builder.Return(c_icon_of_path.icon_of_path(pathFull, size, accedoAlDisco)))),
            FSharpFunc<Exception, FSharpAsync<ImageSource>>.FromConverter(IconFallbackOnError));
    }

    /// <summary>
    /// The icon of a path at the size asked for: small or large for an iconSize, small or medium
    /// for a smallLarge, jumbo or large for a regularJumbo.
    /// </summary>
    internal class AutoIconAsync : FSharpFunc<Unit, FSharpAsync<ImageSource>>
    {
        public c_icon_of_path.IconOrThumbSize size;
        public string pathFull;
        public bool accedoAlDisco;

        internal AutoIconAsync(iconSize size, string pathFull, bool accedoAlDisco)
            : this(size.Equals(iconSize.Small) ? c_icon_of_path.IconOrThumbSize.Small : c_icon_of_path.IconOrThumbSize.Large, pathFull, accedoAlDisco)
        {
        }

        protected AutoIconAsync(c_icon_of_path.IconOrThumbSize size, string pathFull, bool accedoAlDisco)
        {
            this.size = size;
            this.pathFull = pathFull;
            this.accedoAlDisco = accedoAlDisco;
        }

        public override FSharpAsync<ImageSource> Invoke(Unit unitVar)
        {
            return iconOfPathSized(size, pathFull, accedoAlDisco);
        }
    }

    internal sealed class SmallIconAsync : AutoIconAsync
    {
        internal SmallIconAsync(string pathFull, bool accedoAlDisco, Misc.smallLarge subSize)
            : base(subSize.IsSmall ? c_icon_of_path.IconOrThumbSize.Small : c_icon_of_path.IconOrThumbSize.Medium, pathFull, accedoAlDisco)
        {
        }
    }

    internal sealed class JumboIconAsync : AutoIconAsync
    {
        internal JumboIconAsync(string pathFull, bool accedoAlDisco, Misc.regularJumbo subSize)
            : base(subSize.IsJumbo ? c_icon_of_path.IconOrThumbSize.Jumbo : c_icon_of_path.IconOrThumbSize.Large, pathFull, accedoAlDisco)
        {
        }
    }

    /// <summary>
    /// The icon that the registry gives the file's type, without reading the file itself.
    /// </summary>
    internal sealed class IconFromRegistry : FSharpFunc<Unit, FSharpAsync<ImageSource>>
    {
        public iconSize purpose;
        public fileInDbFormat FileEntry;

        internal IconFromRegistry(iconSize purpose, fileInDbFormat fi)
        {
            this.purpose = purpose;
            this.FileEntry = fi;
        }

        public override FSharpAsync<ImageSource> Invoke(Unit unitVar)
        {
            return new AutoIconAsync(purpose, FileEntry.fiPath, false).Invoke(null);
        }
    }
}
