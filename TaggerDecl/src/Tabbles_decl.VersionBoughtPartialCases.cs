/*
 * Defines the payload-carrying cases of a closed union of purchased-version variants, together
 * with debugger proxy classes for many of them. Each case class derives from the abstract base,
 * hands a fixed integer tag (3 through 13) to the base constructor, and keeps one read-only
 * payload: a string, or an optional date for Cvp_free. CompilationMapping attributes on each
 * payload property repeat that tag with field index 0, so FSharp.Core reflection can match the
 * property to its case. The debug views each wrap one case instance and expose only its payload,
 * and the case classes point the debugger at them through DebuggerTypeProxy. Instances hold no
 * shared state and cannot change after construction.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

public static partial class Tabbles_decl
{
  public abstract partial class tabbles_version_you_have_bought_partial : IEquatable<tabbles_version_you_have_bought_partial>, IStructuralEquatable, IComparable<tabbles_version_you_have_bought_partial>, IComparable, IStructuralComparable
  {
    public partial class Tvp_student_v4 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      /// <summary>
      /// The constructor is internal, so only this assembly can create the case. It passes tag 3 to
      /// the base, and the CompilationMapping on Item repeats that 3, so change both together or
      /// reflection over the union will place the field under the wrong case.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_student_v4(string item)
        : base(3)
      {
        // The value is stored as given with no null check, so a null string is kept and Item
        // returns null.
        this.item = item;
      }

      /// <summary>
      /// Field, 3, 0 marks Item as payload field number 0, the first and only one, of the case
      /// whose tag is 3.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        // Returns the stored reference directly, with no computation or copy.
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Serializable lets formatter-based serialization include the item field, so renaming it
    /// changes the serialized form. The other two attributes send the debugger to HomeV4DebugView
    /// for expansion and to __DebugDisplay for the one-line summary, where nq drops the surrounding
    /// quotes.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.HomeV4DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_home_v4 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      /// <summary>
      /// Hidden from the debugger so the value appears once, through Item or the proxy, instead of
      /// twice.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Tag 4 identifies this case, and the CompilationMapping below must carry the same number.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_home_v4(string item)
        : base(4)
      {
        this.item = item;
      }

      /// <summary>
      /// Field, 4, 0 ties Item to the case with tag 4, mirroring the base call above.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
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
    /// Same shape as Tvp_home_v4 but with tag 5, and the debugger expands it through
    /// BasicNewV4DebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.BasicNewV4DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_basicNew_v4 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Tag 5; like the other cases, any string including null or empty is accepted unchanged.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_basicNew_v4(string item)
        : base(5)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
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
    /// Tag 6. Its payload is named item and exposed as Item, unlike Cvp_corporate further down,
    /// which names its payload _serial and exposes it as serial.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.CorporateV5DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_corporate_v5 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Passes tag 6, which the CompilationMapping on Item below repeats.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_corporate_v5(string item)
        : base(6)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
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
    /// Tag 7 case, with ProV5DebugView as its debugger proxy.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.ProV5DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_pro_v5 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Passes tag 7, which the CompilationMapping on Item below repeats.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_pro_v5(string item)
        : base(7)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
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
    /// Tag 8 case, expanded in the debugger through BasicV5DebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.BasicV5DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_basic_v5 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DebuggerNonUserCode]
      internal Tvp_basic_v5(string item)
        : base(8)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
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
    /// Tag 9 case, expanded through StudentV5DebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.StudentV5DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Tvp_student_v5 : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Passes tag 9, which the CompilationMapping on Item below repeats.
      /// </summary>
      [DebuggerNonUserCode]
      internal Tvp_student_v5(string item)
        : base(9)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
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
    /// The Cvp cases with tags 10 to 12 store their string in _serial and expose it through a
    /// lowercase serial property. Code that reads these cases by member name must use serial, not
    /// Item.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.CorporateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cvp_corporate : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string _serial;

      /// <summary>
      /// Passes tag 10, which the CompilationMapping on serial below repeats.
      /// </summary>
      [DebuggerNonUserCode]
      internal Cvp_corporate(string _serial)
        : base(10)
      {
        this._serial = _serial;
      }

      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._serial;
        }
      }
    }

    /// <summary>
    /// Tag 11 case with the same _serial and serial layout as Cvp_corporate, shown in the debugger
    /// through BusinessDebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.BusinessDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cvp_business : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string _serial;

      [DebuggerNonUserCode]
      internal Cvp_business(string _serial)
        : base(11)
      {
        this._serial = _serial;
      }

      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._serial;
        }
      }
    }

    /// <summary>
    /// Tag 12 case with the same _serial and serial layout, shown in the debugger through
    /// BasicDebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.BasicDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cvp_basic : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly string _serial;

      [DebuggerNonUserCode]
      internal Cvp_basic(string _serial)
        : base(12)
      {
        this._serial = _serial;
      }

      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._serial;
        }
      }
    }

    /// <summary>
    /// Tag 13, the highest tag in this file. It carries an optional date rather than a string.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.tabbles_version_you_have_bought_partial.FreeDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cvp_free : Tabbles_decl.tabbles_version_you_have_bought_partial
    {
      /// <summary>
      /// FSharpOption represents None as null at runtime, so item is null whenever no date was
      /// supplied. Test it with FSharpOption&lt;DateTime&gt;.get_IsSome before reading Value.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<DateTime> item;

      /// <summary>
      /// Accepts None (null) or Some date, and stores either one unchanged.
      /// </summary>
      [DebuggerNonUserCode]
      internal Cvp_free(FSharpOption<DateTime> item)
        : base(13)
      {
        this.item = item;
      }

      /// <summary>
      /// Returns the option itself, so callers get null for None, not an exception.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<DateTime> Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// When it shows a Tvp_free instance, the debugger builds this proxy with that instance and
    /// displays the proxy's public members in its place. Because _obj is hidden, only the payload
    /// appears.
    /// </summary>
    internal class FreeEditionDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_free _obj;

      [DebuggerNonUserCode]
      public FreeEditionDebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_free obj)
      {
        this._obj = obj;
      }

      /// <summary>
      /// Field, 0, 0 repeats the wrapped case's mapping with tag 0, so the proxy's property lines
      /// up with the field it mirrors.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<DateTime> Item
      {
        [DebuggerNonUserCode] get
        {
          // Reads the internal field directly, which gives the same value as the case's public
          // Item property.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_corporate_v4, whose CompilationMapping tag here is 1.
    /// </summary>
    internal class CorporateV4DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v4 _obj;

      [DebuggerNonUserCode]
      public CorporateV4DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v4 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          // Surfaces the wrapped case's _serial under the name serial, matching the property name
          // on the case itself.
          return this._obj._serial;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_business_v4 with tag 2. Like CorporateV4DebugView, it shows a serial string.
    /// </summary>
    internal class BusinessV4DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_business_v4 _obj;

      [DebuggerNonUserCode]
      public BusinessV4DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_business_v4 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._serial;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_student_v4 with tag 3, matching the case's constructor and Item mapping at the
    /// top of this file.
    /// </summary>
    internal class StudentV4DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v4 _obj;

      [DebuggerNonUserCode]
      public StudentV4DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v4 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_home_v4 with tag 4. It holds a reference to the instance, not a copy, and the
    /// readonly field keeps the shown value current.
    /// </summary>
    internal class HomeV4DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_home_v4 _obj;

      [DebuggerNonUserCode]
      public HomeV4DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_home_v4 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_basicNew_v4 with tag 5.
    /// </summary>
    internal class BasicNewV4DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 _obj;

      [DebuggerNonUserCode]
      public BasicNewV4DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_corporate_v5 with tag 6. It shows Item rather than serial because that case
    /// stores its string in item.
    /// </summary>
    internal class CorporateV5DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v5 _obj;

      [DebuggerNonUserCode]
      public CorporateV5DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v5 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_pro_v5 with tag 7.
    /// </summary>
    internal class ProV5DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_pro_v5 _obj;

      [DebuggerNonUserCode]
      public ProV5DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_pro_v5 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_basic_v5 with tag 8.
    /// </summary>
    internal class BasicV5DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basic_v5 _obj;

      [DebuggerNonUserCode]
      public BasicV5DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basic_v5 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Tvp_student_v5 with tag 9.
    /// </summary>
    internal class StudentV5DebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v5 _obj;

      [DebuggerNonUserCode]
      public StudentV5DebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v5 obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Cvp_corporate with tag 10. It reads _serial and exposes it as serial.
    /// </summary>
    internal class CorporateDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_corporate _obj;

      [DebuggerNonUserCode]
      public CorporateDebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_corporate obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._serial;
        }
      }
    }

    /// <summary>
    /// Proxy for Cvp_business with tag 11, with the same serial layout as CorporateDebugView.
    /// </summary>
    internal class BusinessDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_business _obj;

      [DebuggerNonUserCode]
      public BusinessDebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_business obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._serial;
        }
      }
    }

    /// <summary>
    /// Proxy for Cvp_basic with tag 12.
    /// </summary>
    internal class BasicDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_basic _obj;

      [DebuggerNonUserCode]
      public BasicDebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_basic obj)
      {
        this._obj = obj;
      }

      /// <summary>
      /// Field, 12, 0 must match the tag that Cvp_basic passes to its base, or reflection would
      /// pair this property with another case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public string serial
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._serial;
        }
      }
    }
  }
}
