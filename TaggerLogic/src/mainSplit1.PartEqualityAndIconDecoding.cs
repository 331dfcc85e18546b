/*
 * Gives the Part union value equality and builds the F# async closures that turn image bytes into
 * frozen BitmapImage values. In one chain, DisposeThenDecodeBitmap first awaits Tabbles_decl.disp
 * and then binds to DelayedDecodeBitmap. DelayedDecodeBitmap runs DecodeBitmapFromStream lazily
 * inside a try-with, so a decode exception is replaced by the computation from
 * NoImageOnDecodeError, and a successful result is returned through ConstantBitmapContinuation. In
 * the other chain, LoadIconFromFile reads a file into a MemoryStream, then under a try-finally
 * awaits disp and calls icon_from_memorystream. DisposeStream releases that same stream once the
 * work ends. Each closure carries only the stream, width and payload it was built with.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit1
{
  public abstract partial class Part : IEquatable<Part>, IStructuralEquatable, IComparable<Part>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Compares the case first: the 0/1 flags record whether each side is an ExtensionEntry, so an
    /// ExtensionEntry never equals a value of any other case. Two ExtensionEntry values are equal
    /// when their item strings are equal. Two values that are both not ExtensionEntry are always
    /// equal, because no field is compared for them. A null obj gives false.
    /// </summary>
    public bool Equals(Part obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1;
          int num2;
          if (this is Part.ExtensionEntry)
            num1 = 1;
          else
            num1 = 0;
          if (obj is Part.ExtensionEntry)
            num2 = 1;
          else
            num2 = 0;
          int num4 = num2;
          if (num1 == num4)
          {
            if (this is Part.ExtensionEntry)
            {
              Part.ExtensionEntry pe_ext1 = (Part.ExtensionEntry) this;
              Part.ExtensionEntry pe_ext2 = (Part.ExtensionEntry) obj;
              // The static String.Equals is ordinal and case-sensitive, and it accepts null items:
              // "abc" vs "abc" is true, "abc" vs "ABC" is false, and two null items count as
              // equal.
              return System.String.Equals(pe_ext1.item, pe_ext2.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Sealed so that no case can change the rule. A null or non-Part argument is false, and any
    /// Part goes through the typed comparison above.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Part obj1 = obj as Part;
      if (obj1 != null)
        return this.Equals(obj1);
      return false;
    }

    /// <summary>
    /// Case with no fields, so under Equals it equals every other Part that is not an
    /// ExtensionEntry.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (mainSplit1.Part.EmptyPartDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Pe_dir : Part
    {
      [DebuggerNonUserCode]
      internal _Pe_dir()
      {
      }
    }

    /// <summary>
    /// Case carrying one string, and that string is the only data that Equals compares.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (mainSplit1.Part.TextPartDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ExtensionEntry : Part
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DebuggerNonUserCode]
      internal ExtensionEntry(string item)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for _Pe_dir, which only keeps the inspected instance.
    /// </summary>
    internal class EmptyPartDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal mainSplit1.Part._Pe_dir _obj;

      [DebuggerNonUserCode]
      public EmptyPartDebugView(mainSplit1.Part._Pe_dir obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger proxy that exposes the hidden item field of an ExtensionEntry as Item.
    /// </summary>
    internal class TextPartDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal mainSplit1.Part.ExtensionEntry _obj;

      [DebuggerNonUserCode]
      public TextPartDebugView(mainSplit1.Part.ExtensionEntry obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }
  }

  /// <summary>
  /// Async body that completes at once with the option stored at construction and does no further
  /// work. DecodeBitmapFromStream uses it to hand back its image.
  /// </summary>
  [Serializable]
  internal sealed class ConstantBitmapContinuation : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<BitmapImage> value;

    [DebuggerNonUserCode]
    internal ConstantBitmapContinuation(FSharpOption<BitmapImage> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt)
    {
      return AsyncActivation<FSharpOption<BitmapImage>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class DecodeBitmapFromStream : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public Stream Stream;
    public int DecodeWidth;

    [DebuggerNonUserCode]
    internal DecodeBitmapFromStream(Stream ms, int wt)
    {
      this.Stream = ms;
      this.DecodeWidth = wt;
    }

    /// <summary>
    /// Decodes synchronously when invoked and always returns Some; a failure surfaces as an
    /// exception, not as None.
    /// </summary>
    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit unitVar)
    {
      BitmapImage bitmapImage = new BitmapImage();
      BitmapImage bitmapImage1 = bitmapImage;
      bitmapImage.BeginInit();
      // OnLoad makes EndInit read all pixel data from the stream, so the finished image no longer
      // needs the stream to stay open.
      bitmapImage1.CacheOption = BitmapCacheOption.OnLoad;
      // Only the width is set, so WPF scales the height to keep the aspect ratio: a 400x200 source
      // with DecodeWidth 100 decodes to 100x50.
      bitmapImage1.DecodePixelWidth = this.DecodeWidth;
      bitmapImage1.StreamSource = this.Stream;
      // Decoding happens here, so a corrupt or unsupported stream throws at this point and leaves
      // Invoke.
      bitmapImage1.EndInit();
      ((Freezable) bitmapImage1).Freeze();
      FSharpOption<BitmapImage> bitmapImageOption = FSharpOption<BitmapImage>.Some(bitmapImage1);
      return AsyncPrimitives.MakeAsync<FSharpOption<BitmapImage>>((FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>) new mainSplit1.ConstantBitmapContinuation(bitmapImageOption));
    }
  }

  [Serializable]
  internal sealed partial class BitmapValueContinuation : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    /// <summary>
    /// Holds the option given to the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<BitmapImage> value;

    [DebuggerNonUserCode]
    internal BitmapValueContinuation(FSharpOption<BitmapImage> value)
    {
      this.value = value;
    }
  }

  [Serializable]
  internal sealed class ExceptionToAsyncHandler2 : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<FSharpOption<BitmapImage>>>>
  {
    /// <summary>
    /// The handler has no fields, so one shared instance serves every TryWithBitmapAsync.
    /// </summary>
    internal static readonly mainSplit1.ExceptionToAsyncHandler2 Instance = new mainSplit1.ExceptionToAsyncHandler2();

    [DebuggerNonUserCode]
    internal ExceptionToAsyncHandler2()
    {
    }

    /// <summary>
    /// Every exception counts as handled (Some is returned), and the computation from NoImageOnDecodeError takes
    /// the failed decode's place.
    /// </summary>
    public override FSharpOption<FSharpAsync<FSharpOption<BitmapImage>>> Invoke(System.Exception x)
    {
      return FSharpOption<FSharpAsync<FSharpOption<BitmapImage>>>.Some(mainSplit1.NoImageOnDecodeError(x));
    }
  }

  [Serializable]
  internal sealed class TryWithBitmapAsync : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<BitmapImage>> computation;

    [DebuggerNonUserCode]
    internal TryWithBitmapAsync(FSharpAsync<FSharpOption<BitmapImage>> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt)
    {
      // An exception raised while the computation runs goes to the handler. Because the handler
      // returns Some, the substitute computation continues in the same context instead of failing
      // the workflow.
      return AsyncPrimitives.TryWith<FSharpOption<BitmapImage>>(ctxt, this.computation, mainSplit1.ExceptionToAsyncHandler2.Instance);
    }
  }

  [Serializable]
  internal sealed class DelayedDecodeBitmap : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public Stream Stream;
    public int DecodeWidth;

    [DebuggerNonUserCode]
    internal DelayedDecodeBitmap(Stream ms, int wt)
    {
      this.Stream = ms;
      this.DecodeWidth = wt;
    }

    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit _arg1)
    {
      // Delay postpones DecodeBitmapFromStream.Invoke until the async starts, so an EndInit
      // exception is raised inside TryWith and handled, rather than escaping this Invoke.
      FSharpAsync<FSharpOption<BitmapImage>> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<BitmapImage>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>) new mainSplit1.DecodeBitmapFromStream(this.Stream, this.DecodeWidth));
      return AsyncPrimitives.MakeAsync<FSharpOption<BitmapImage>>((FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>) new mainSplit1.TryWithBitmapAsync(fsharpAsync));
    }
  }

  [Serializable]
  internal sealed class BindBitmapAsync : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder;

    [DebuggerNonUserCode]
    internal BindBitmapAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt)
    {
      // Runs the unit computation to completion, then calls the binder with unit and continues
      // with the async that the binder returns.
      return AsyncPrimitives.Bind<FSharpOption<BitmapImage>, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class DisposeThenDecodeBitmap : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public Stream Stream;
    public int DecodeWidth;

    [DebuggerNonUserCode]
    internal DisposeThenDecodeBitmap(Stream ms, int wt)
    {
      this.Stream = ms;
      this.DecodeWidth = wt;
    }

    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit unitVar)
    {
      // disp has to complete before decoding starts; the decode is only the continuation of that
      // computation.
      FSharpAsync<Unit> fsharpAsync = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder = (FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>) new mainSplit1.DelayedDecodeBitmap(this.Stream, this.DecodeWidth);
      return AsyncPrimitives.MakeAsync<FSharpOption<BitmapImage>>((FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>) new mainSplit1.BindBitmapAsync(fsharpAsync, binder));
    }
  }

  [Serializable]
  internal sealed class IconFromStreamAsync<TPayload> : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public int DecodeWidth;
    public TPayload Payload;
    public MemoryStream Stream;

    [DebuggerNonUserCode]
    internal IconFromStreamAsync(int wt, TPayload dp, MemoryStream ms)
    {
      this.DecodeWidth = wt;
      this.Payload = dp;
      this.Stream = ms;
    }

    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit _arg3)
    {
      // Passes the stream, width and payload on unchanged. Disposing the stream is left to the
      // try-finally built in LoadIconFromFile.
      return mainSplit1.icon_from_memorystream<TPayload>(this.Stream, this.DecodeWidth, this.Payload);
    }
  }

  [Serializable]
  internal sealed class BindIconAsync : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder;

    [DebuggerNonUserCode]
    internal BindIconAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt)
    {
      // Same sequencing as BindBitmapAsync: the unit computation first, then the icon computation
      // from the binder.
      return AsyncPrimitives.Bind<FSharpOption<BitmapImage>, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class DisposeThenIconLoad<TPayload> : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public int DecodeWidth;
    public TPayload Payload;
    public MemoryStream Stream;

    [DebuggerNonUserCode]
    internal DisposeThenIconLoad(int wt, TPayload dp, MemoryStream ms)
    {
      this.DecodeWidth = wt;
      this.Payload = dp;
      this.Stream = ms;
    }

    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit unitVar)
    {
      // disp completes first, and only then is icon_from_memorystream called with the stream.
      FSharpAsync<Unit> fsharpAsync = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>> binder = (FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>) new mainSplit1.IconFromStreamAsync<TPayload>(this.DecodeWidth, this.Payload, this.Stream);
      return AsyncPrimitives.MakeAsync<FSharpOption<BitmapImage>>((FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>) new mainSplit1.BindIconAsync(fsharpAsync, binder));
    }
  }

  [Serializable]
  internal sealed class DisposeStream : FSharpFunc<Unit, Unit>
  {
    public MemoryStream Stream;

    [DebuggerNonUserCode]
    internal DisposeStream(MemoryStream ms)
    {
      this.Stream = ms;
    }

    public override Unit Invoke(Unit unitVar)
    {
      // Runs as the finally step of the icon load. The null return is how F# represents unit.
      myLog.disposeSafe(this.Stream);
      return null;
    }
  }

  [Serializable]
  internal sealed class TryFinallyBitmapAsync : FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<BitmapImage>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> compensation;

    [DebuggerNonUserCode]
    internal TryFinallyBitmapAsync(FSharpAsync<FSharpOption<BitmapImage>> computation, FSharpFunc<Unit, Unit> compensation)
    {
      this.computation = computation;
      this.compensation = compensation;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt)
    {
      // The compensation runs once the computation ends, whether it succeeded, threw or was
      // cancelled, and an exception is rethrown after it.
      return AsyncPrimitives.TryFinally<FSharpOption<BitmapImage>>(ctxt, this.computation, this.compensation);
    }
  }

  [Serializable]
  internal sealed class LoadIconFromFile<TPayload> : FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>
  {
    public Tabbles_decl.fileInDbFormat FileInfo;
    public int DecodeWidth;
    public TPayload Payload;

    [DebuggerNonUserCode]
    internal LoadIconFromFile(Tabbles_decl.fileInDbFormat fi, int wt, TPayload dp)
    {
      this.FileInfo = fi;
      this.DecodeWidth = wt;
      this.Payload = dp;
    }

    public override FSharpAsync<FSharpOption<BitmapImage>> Invoke(Unit _arg2)
    {
      // The whole file is read synchronously when Invoke runs, before the try-finally exists. A
      // missing or unreadable file therefore throws out of Invoke, and at that point there is no
      // stream to dispose yet.
      byte[] buffer = System.IO.File.ReadAllBytes(this.FileInfo.fiPath);
      MemoryStream memoryStream = new MemoryStream(buffer);
      // Delay defers the disp call and the icon load until the returned async actually runs, so
      // both happen inside the try-finally.
      FSharpAsync<FSharpOption<BitmapImage>> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<BitmapImage>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<BitmapImage>>>) new mainSplit1.DisposeThenIconLoad<TPayload>(this.DecodeWidth, this.Payload, memoryStream));
      // The compensation gets the same MemoryStream, so the stream is disposed only after
      // icon_from_memorystream's async has finished, whether it succeeded or failed.
      FSharpFunc<Unit, Unit> compensation = (FSharpFunc<Unit, Unit>) new mainSplit1.DisposeStream(memoryStream);
      return AsyncPrimitives.MakeAsync<FSharpOption<BitmapImage>>((FSharpFunc<AsyncActivation<FSharpOption<BitmapImage>>, AsyncReturn>) new mainSplit1.TryFinallyBitmapAsync(fsharpAsync, compensation));
    }
  }
}
