/*
 * Represents the purchased edition as twelve case classes, each deriving from
 * tabbles_version_you_have_bought, holding one LicenseData and passing its own tag from 1 to 12 to
 * the base constructor. Equality compares tags first, then switches on Tag, casts both sides to
 * the matching case and compares their payloads. The object overload routes into the typed
 * overload, so both give the same answer. Proxy classes wrap the cases with tags 1 to 6 and expose
 * the same payload by reading the internal field.
 */
using System;
using Microsoft.FSharp.Core;
using LicenseData = Tabbles_decl.licenseData;

public static partial class Tabbles_decl
{
#pragma warning disable 0660, 0661
    public partial class tabbles_version_you_have_bought
    {
        /// <summary>
        /// Tags are compared before anything else. Two different cases, such as Tv_pro_v5 (tag 7)
        /// and Tv_basic_v5 (tag 8), are therefore unequal without either payload being read. Only
        /// when the tags match does the switch choose an arm and compare the two items with
        /// LicenseData's own Equals.
        /// </summary>
        public bool Equals(tabbles_version_you_have_bought obj)
        {
            if (this != null)
            {
                // Each arm's explicit casts rely on every tag belonging to exactly one case class.
                // Each constructor below passes its own number, so for objects built by those
                // constructors equal tags mean the casts succeed and bind __aN and __bN. For
                // example, two Cv_basic objects share tag 12, and the result is
                // __a11.item.Equals(__b11.item). Equal tags outside 1 to 12 reach the last arm and
                // count as equal without any data being compared.
                return obj != null && _tag == obj._tag &&
                    Tag switch
                {
                    1 => (tabbles_version_you_have_bought.Tv_corporate_v4)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4 __a0
                            && (tabbles_version_you_have_bought.Tv_corporate_v4)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4 __b0
                        && __a0.item.Equals(__b0.item),
                    2 => (tabbles_version_you_have_bought.Tv_business_v4)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4 __a1
                            && (tabbles_version_you_have_bought.Tv_business_v4)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4 __b1
                        && __a1.item.Equals(__b1.item),
                    3 => (tabbles_version_you_have_bought.Tv_student_v4)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4 __a2
                            && (tabbles_version_you_have_bought.Tv_student_v4)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4 __b2
                        && __a2.item.Equals(__b2.item),
                    4 => (tabbles_version_you_have_bought.Tv_home_v4)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4 __a3
                            && (tabbles_version_you_have_bought.Tv_home_v4)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4 __b3
                        && __a3.item.Equals(__b3.item),
                    5 => (tabbles_version_you_have_bought.Tv_basicNew_v4)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4 __a4
                            && (tabbles_version_you_have_bought.Tv_basicNew_v4)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4 __b4
                        && __a4.item.Equals(__b4.item),
                    6 => (tabbles_version_you_have_bought.Tv_corporate_v5)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5 __a5
                            && (tabbles_version_you_have_bought.Tv_corporate_v5)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5 __b5
                        && __a5.item.Equals(__b5.item),
                    7 => (tabbles_version_you_have_bought.Tv_pro_v5)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5 __a6
                            && (tabbles_version_you_have_bought.Tv_pro_v5)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5 __b6
                        && __a6.item.Equals(__b6.item),
                    8 => (tabbles_version_you_have_bought.Tv_basic_v5)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5 __a7
                            && (tabbles_version_you_have_bought.Tv_basic_v5)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5 __b7
                        && __a7.item.Equals(__b7.item),
                    9 => (tabbles_version_you_have_bought.Tv_student_v5)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5 __a8
                            && (tabbles_version_you_have_bought.Tv_student_v5)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5 __b8
                        && __a8.item.Equals(__b8.item),
                    10 => (tabbles_version_you_have_bought.Cv_corporate)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate __a9
                            && (tabbles_version_you_have_bought.Cv_corporate)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate __b9
                        && __a9.item.Equals(__b9.item),
                    11 => (tabbles_version_you_have_bought.Cv_business)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Cv_business __a10
                            && (tabbles_version_you_have_bought.Cv_business)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Cv_business __b10
                        && __a10.item.Equals(__b10.item),
                    12 => (tabbles_version_you_have_bought.Cv_basic)this is
                        Tabbles_decl.tabbles_version_you_have_bought.Cv_basic __a11
                            && (tabbles_version_you_have_bought.Cv_basic)obj is
                            Tabbles_decl.tabbles_version_you_have_bought.Cv_basic __b11
                        && __a11.item.Equals(__b11.item),
                    _ => true
                };
            }
            else
                return (obj != null) ? false : true;
        }

        /// <summary>
        /// Sealed, so no case class can replace it, and calls made through object.Equals always
        /// reach the tag-and-payload comparison above.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            // The as operator yields null for null or for any argument of another type, and the
            // typed overload handles that null.
            return Equals(obj as Tabbles_decl.tabbles_version_you_have_bought);
        }

        /// <summary>
        /// Case for tag 1. Like every case here it is marked Serializable, so serializers that
        /// honour the attribute include its item field.
        /// </summary>
        [Serializable]
        public class Tv_corporate_v4 : tabbles_version_you_have_bought
        {
            /// <summary>
            /// Internal and readonly: it is assigned once in the constructor and then read directly
            /// by Equals and by the matching proxy.
            /// </summary>
            internal readonly LicenseData item;

            /// <summary>
            /// The constructor is internal, so only code in this assembly can create instances. The
            /// base(1) call fixes the tag that Equals switches on, and giving another case the same
            /// number would send that case into the wrong cast there.
            /// </summary>
            internal Tv_corporate_v4(LicenseData item) : base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only view of the payload. There is no setter, so the stored reference cannot be
            /// replaced after construction.
            /// </summary>
            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_business_v4 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 2 must stay distinct from every other case's tag, because Equals treats equal
            /// tags as the same case.
            /// </summary>
            internal Tv_business_v4(LicenseData item) : base(2)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_student_v4 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 3 selects the Tv_student_v4 arm in Equals. Tv_student_v5 is a separate case with
            /// tag 9, so the two never compare equal.
            /// </summary>
            internal Tv_student_v4(LicenseData item) : base(3)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_home_v4 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            internal Tv_home_v4(LicenseData item) : base(4)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_basicNew_v4 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 5 selects the Tv_basicNew_v4 arm. Tv_basic_v5 uses tag 8 and Cv_basic uses tag
            /// 12, so none of these three compare equal to each other.
            /// </summary>
            internal Tv_basicNew_v4(LicenseData item) : base(5)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_corporate_v5 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            internal Tv_corporate_v5(LicenseData item) : base(6)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_pro_v5 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 7 selects the Tv_pro_v5 arm in Equals.
            /// </summary>
            internal Tv_pro_v5(LicenseData item) : base(7)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_basic_v5 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            internal Tv_basic_v5(LicenseData item) : base(8)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Tv_student_v5 : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            internal Tv_student_v5(LicenseData item) : base(9)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Cv_corporate : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 10 is the first of the Cv_ cases. These use the same layout and the same
            /// equality path as the Tv_ cases.
            /// </summary>
            internal Cv_corporate(LicenseData item) : base(10)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Cv_business : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            internal Cv_business(LicenseData item) : base(11)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        [Serializable]
        public class Cv_basic : tabbles_version_you_have_bought
        {
            internal readonly LicenseData item;

            /// <summary>
            /// Tag 12 is the highest tag with an arm in Equals. A case given tag 13 or above would
            /// fall to the default arm and compare equal to any object with the same tag, whatever
            /// its data.
            /// </summary>
            internal Cv_basic(LicenseData item) : base(12)
            {
                this.item = item;
            }

            public LicenseData Item => item;
        }

        /// <summary>
        /// Wraps a Tv_corporate_v4 and exposes its payload through a public Item that reads the
        /// internal field directly, not the case's own Item property.
        /// </summary>
        internal class Tv_corporate_v4_proxy
        {
            /// <summary>
            /// Holds a reference to the wrapped case, so the proxy always shows the item that case
            /// holds.
            /// </summary>
            internal tabbles_version_you_have_bought.Tv_corporate_v4 _obj;

            /// <summary>
            /// The argument is not checked. A proxy built with null is created without error, and
            /// reading its Item then throws NullReferenceException.
            /// </summary>
            public Tv_corporate_v4_proxy(tabbles_version_you_have_bought.Tv_corporate_v4 obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Reading the internal item field is allowed because the proxy is nested inside the
            /// same class as the case.
            /// </summary>
            public LicenseData Item => _obj.item;
        }

        internal class Tv_business_v4_proxy
        {
            internal tabbles_version_you_have_bought.Tv_business_v4 _obj;

            public Tv_business_v4_proxy(tabbles_version_you_have_bought.Tv_business_v4 obj)
            {
                _obj = obj;
            }

            public LicenseData Item => _obj.item;
        }

        internal class Tv_student_v4_proxy
        {
            internal tabbles_version_you_have_bought.Tv_student_v4 _obj;

            public Tv_student_v4_proxy(tabbles_version_you_have_bought.Tv_student_v4 obj)
            {
                _obj = obj;
            }

            public LicenseData Item => _obj.item;
        }

        internal class Tv_home_v4_proxy
        {
            internal tabbles_version_you_have_bought.Tv_home_v4 _obj;

            public Tv_home_v4_proxy(tabbles_version_you_have_bought.Tv_home_v4 obj)
            {
                _obj = obj;
            }

            public LicenseData Item => _obj.item;
        }

        internal class Tv_basicNew_v4_proxy
        {
            internal tabbles_version_you_have_bought.Tv_basicNew_v4 _obj;

            public Tv_basicNew_v4_proxy(tabbles_version_you_have_bought.Tv_basicNew_v4 obj)
            {
                _obj = obj;
            }

            public LicenseData Item => _obj.item;
        }

        /// <summary>
        /// Follows the same pattern as the other proxies, for the tag 6 case. Item dereferences
        /// _obj, so the wrapped case must be non-null before Item is read.
        /// </summary>
        internal class Tv_corporate_v5_proxy
        {
            internal tabbles_version_you_have_bought.Tv_corporate_v5 _obj;

            public Tv_corporate_v5_proxy(tabbles_version_you_have_bought.Tv_corporate_v5 obj)
            {
                _obj = obj;
            }

            public LicenseData Item => _obj.item;
        }
    }
#pragma warning restore 0660, 0661
}
