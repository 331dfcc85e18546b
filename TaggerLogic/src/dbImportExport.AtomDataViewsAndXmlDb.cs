/*
 * Holds in-memory data records for a tabble database: two union cases of atom_data with their
 * payloads, debugger views for six atom_data cases, the xmlDb record, an ImportContext wrapper and
 * the first field of fileDaXmlTabbles3. An xmlDb is built in one constructor call from three
 * dictionaries, five optional values and a rule list. An ImportContext then wraps that xmlDb.
 * Equality and hashing on ImportContext pass down to its xmlDb, which hands most of the work to
 * dbImportExport helpers. The atom_data cases appear as the values of the xmlDb dataOfFk
 * dictionary, keyed by xTabble.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class dbImportExport {

    public abstract partial class atom_data {
        /// <summary>
        /// Ad_url is case 4 of atom_data and carries a UsageRecordWithParents. In the debugger it
        /// is shown through AdUrlView, so the payload appears as a single Item entry.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(dbImportExport.atom_data.AdUrlView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Ad_url : atom_data {
            /// <summary>
            /// Hidden from debugger browsing because Item and the proxy view already show the same
            /// value. It is readonly, so the payload cannot change after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UsageRecordWithParents item;

            /// <summary>
            /// The tag 4 passed to the base must stay equal to the case index 4 in the Item mapping
            /// and in AdUrlView, because that number identifies which case a value is.
            /// DynamicDependency keeps the fields and properties of atom_data when trimming keeps
            /// this constructor. The constructor is internal, so only code in this assembly can
            /// create the case.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            internal Ad_url(UsageRecordWithParents item) : base(4) {
                this.item = item;
            }

            /// <summary>
            /// The mapping (Field, 4, 0) marks this as field 0 of case 4. The property is read-only
            /// and returns the stored reference as is.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public UsageRecordWithParents Item {
                [DebuggerNonUserCode]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// AdDesktop is case 5 of atom_data and carries an AddEntry. Its layout matches Ad_url,
        /// with 5 in place of 4.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(dbImportExport.atom_data.AdDesktopView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class AdDesktop : atom_data {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly AddEntry item;

            /// <summary>
            /// The tag 5 must match the case index in the Item mapping and in AdDesktopView.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            internal AdDesktop(AddEntry item) : base(5) {
                this.item = item;
            }

            /// <summary>
            /// The mapping (Field, 5, 0) makes this field 0 of case 5.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public AddEntry Item {
                [DebuggerNonUserCode]
                get {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for AdLabel, case 0, whose payload is ImportFlags. Each view below
        /// follows this same pattern: it keeps the inspected object and exposes only its item field
        /// as Item. Because the views are nested inside atom_data, they can read the internal item
        /// field directly.
        /// </summary>
        internal class AdLabelView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AdLabel _obj;

            /// <summary>
            /// The debugger calls this with the object being inspected. Only the reference is
            /// stored.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdLabelView(AdLabel obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Case index 0 here must agree with the tag that AdLabel gives its base.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public ImportFlags Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for AdFolder, case 1, which shows its FolderData payload.
        /// </summary>
        internal class AdFolderView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AdFolder _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdFolderView(AdFolder obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Case index 1 must match the AdFolder tag.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FolderData Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for AdExtension, case 2, which shows its ComboUsageRecord payload.
        /// </summary>
        internal class AdExtensionView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AdExtension _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdExtensionView(AdExtension obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Case index 2 must match the AdExtension tag.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public ComboUsageRecord Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Ad_used, case 3, which shows its UsageRecord payload.
        /// </summary>
        internal class AdUsedView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Ad_used _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdUsedView(Ad_used obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Case index 3 must match the Ad_used tag.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public UsageRecord Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Ad_url, named in that case's DebuggerTypeProxy attribute.
        /// </summary>
        internal class AdUrlView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Ad_url _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdUrlView(Ad_url obj) {
                this._obj = obj;
            }

            /// <summary>
            /// The mapping repeats (Field, 4, 0) from Ad_url.Item, so both describe the same
            /// payload.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public UsageRecordWithParents Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for AdDesktop, named in that case's DebuggerTypeProxy attribute.
        /// </summary>
        internal class AdDesktopView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AdDesktop _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            public AdDesktopView(AdDesktop obj) {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public AddEntry Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }
    }
    /// <summary>
    /// xmlDb is a record of nine parts. Its public fields and its properties read and write the
    /// same storage, so a change through either one is seen by both. The nine values are only ever
    /// set as whole references, here or by assignment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class xmlDb : IEquatable<xmlDb>, IStructuralEquatable {
        /// <summary>
        /// Keyed by an int; the values are category_data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Dictionary<int, category_data> dataOfColor;

        /// <summary>
        /// Maps each xTabble to an atom_data, such as the Ad_url or AdDesktop cases above.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Dictionary<xTabble, atom_data> dataOfFk;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Dictionary<ContentKind, ct_data> dataOfCt;

        /// <summary>
        /// F# options store None as null. Test for IsSome before reading Value, because calling
        /// Value on None fails.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<int> myComputerColor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<int> genericColor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<string> myComputerTabble;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<string> workspaceTabble;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<string> favoritesTabble;

        /// <summary>
        /// An immutable F# list. An empty list is FSharpList.Empty, not null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<xmlRule> rules;

        /// <summary>
        /// The parameters come in the same order as field indices 0 to 8 of the properties. The
        /// dictionaries are stored by reference and are not copied, so the caller and this record
        /// share them: adding entries later changes this record too. No argument is checked for
        /// null.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(xmlDb))]
        public xmlDb(Dictionary<int, category_data> dbtDataOfColor, Dictionary<xTabble, atom_data> dbtDataOfFk, Dictionary<ContentKind, ct_data> dbtDataOfCt, FSharpOption<int> dbt_color_mycomputer, FSharpOption<int> dbt_color_generic, FSharpOption<string> dbtTabbleMyComputer, FSharpOption<string> dbtTabbleWorkspace, FSharpOption<string> dbtTabbleFavorites, FSharpList<xmlRule> dbtRules) {
            this.dataOfColor = dbtDataOfColor;
            this.dataOfFk = dbtDataOfFk;
            this.dataOfCt = dbtDataOfCt;
            this.myComputerColor = dbt_color_mycomputer;
            this.genericColor = dbt_color_generic;
            this.myComputerTabble = dbtTabbleMyComputer;
            this.workspaceTabble = dbtTabbleWorkspace;
            this.favoritesTabble = dbtTabbleFavorites;
            this.rules = dbtRules;
        }

        /// <summary>
        /// Field index 0. Each property below is a plain get and set over its own backing field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Dictionary<int, category_data> dbtDataOfColor {
            [DebuggerNonUserCode]
            get {
                return this.dataOfColor;
            }
            [DebuggerNonUserCode]
            set {
                this.dataOfColor = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Dictionary<xTabble, atom_data> dbtDataOfFk {
            [DebuggerNonUserCode]
            get {
                return this.dataOfFk;
            }
            [DebuggerNonUserCode]
            set {
                this.dataOfFk = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Dictionary<ContentKind, ct_data> dbtDataOfCt {
            [DebuggerNonUserCode]
            get {
                return this.dataOfCt;
            }
            [DebuggerNonUserCode]
            set {
                this.dataOfCt = value;
            }
        }

        /// <summary>
        /// The property names follow the constructor parameters, not the backing fields. For
        /// example, dbt_color_mycomputer reads and writes myComputerColor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<int> dbt_color_mycomputer {
            [DebuggerNonUserCode]
            get {
                return this.myComputerColor;
            }
            [DebuggerNonUserCode]
            set {
                this.myComputerColor = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<int> dbt_color_generic {
            [DebuggerNonUserCode]
            get {
                return this.genericColor;
            }
            [DebuggerNonUserCode]
            set {
                this.genericColor = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> dbtTabbleMyComputer {
            [DebuggerNonUserCode]
            get {
                return this.myComputerTabble;
            }
            [DebuggerNonUserCode]
            set {
                this.myComputerTabble = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> dbtTabbleWorkspace {
            [DebuggerNonUserCode]
            get {
                return this.workspaceTabble;
            }
            [DebuggerNonUserCode]
            set {
                this.workspaceTabble = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> dbtTabbleFavorites {
            [DebuggerNonUserCode]
            get {
                return this.favoritesTabble;
            }
            [DebuggerNonUserCode]
            set {
                this.favoritesTabble = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpList<xmlRule> dbtRules {
            [DebuggerNonUserCode]
            get {
                return this.rules;
            }
            [DebuggerNonUserCode]
            set {
                this.rules = value;
            }
        }

        /// <summary>
        /// Formats the record with F# structured printing using "%+A", which lists every field by
        /// name.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<xmlDb, string>>(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<xmlDb, string>, Unit, string, string>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Hashes with the F# generic equality comparer, so that it agrees with the comparer-based
        /// Equals.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// All hashing work is done by dbImportExport.XmlDbHashCode, which receives the comparer
        /// and this record.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                return dbImportExport.XmlDbHashCode(comp, this, null);
            }
            return 0;
        }
        /// <summary>
        /// Returns false for null or for an object of another type. dataOfColor is compared first,
        /// and the &amp;&amp; skips the helper call when the two color dictionaries already differ.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            }
            var xmlDb = obj as dbImportExport.xmlDb;
            if (xmlDb == null) {
                return false;
            }
            // Dictionary does not override Equals, so this step compares references. Two separate
            // dictionaries with the same entries make the whole check false.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Dictionary<int, category_data>>(comp, dataOfColor, xmlDb.dataOfColor)
                && dbImportExport.XmlDbEqualsWithComparer(this, xmlDb, comp, null);
        }

        /// <summary>
        /// Comparison without a comparer; dbImportExport.XmlDbEquals decides the result.
        /// </summary>
        public bool Equals(xmlDb obj) {
            if (this != null) {
                return dbImportExport.XmlDbEquals(this, obj, null);
            }
            return obj == null;
        }

        /// <summary>
        /// Any argument that is not an xmlDb, including null, gives false without calling the typed
        /// overload.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var xmlDb = obj as dbImportExport.xmlDb;
            if (xmlDb != null) {
                return this.Equals(xmlDb);
            }
            return false;
        }
    }
    /// <summary>
    /// ImportContext wraps a single xmlDb. The field has only a getter, so the reference cannot be
    /// replaced after construction, although the xmlDb it points to can still be changed.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ImportContext : IEquatable<ImportContext>, IStructuralEquatable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal xmlDb database;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public xmlDb Database {
            [DebuggerNonUserCode]
            get {
                return this.database;
            }
        }

        /// <summary>
        /// Stores the given database as is. Equality and hashing call methods on it directly, so it
        /// must not be null for those calls to work.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ImportContext))]
        public ImportContext(xmlDb xokDb) {
            this.database = xokDb;
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ImportContext, string>>(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ImportContext, string>, Unit, string, string>("%+A")).Invoke(this);
        }
        public override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// The seed item is 0, so the shifted terms add nothing and the result is -1640531527 plus
        /// the database hash. For example, a database hash of 10 gives -1640531517.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int item = 0;
                item = -1640531527 + (this.database.GetHashCode(comp) + ((item << 6) + (item >> 2)));
                return item;
            }
            return 0;
        }
        /// <summary>
        /// Two contexts are equal under comp exactly when their databases are equal under comp,
        /// through xmlDb.Equals(object, IEqualityComparer).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            }
            dbImportExport.ImportContext xok = obj as dbImportExport.ImportContext;
            if (xok == null) {
                return false;
            }
            xmlDb xokDb = this.database;
            xmlDb xmlDb = xok.database;
            return xokDb.Equals(xmlDb, comp);
        }

        /// <summary>
        /// A null argument gives false. Otherwise the result is the typed xmlDb equality of the two
        /// databases.
        /// </summary>
        public bool Equals(ImportContext obj) {
            if (this != null) {
                if (obj != null) {
                    return this.database.Equals(obj.database);
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// A non-ImportContext argument, or null, gives false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            dbImportExport.ImportContext xok = obj as dbImportExport.ImportContext;
            if (xok != null) {
                return this.Equals(xok);
            }
            return false;
        }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class fileDaXmlTabbles3 : IEquatable<fileDaXmlTabbles3>, IStructuralEquatable, IComparable<fileDaXmlTabbles3>, IComparable, IStructuralComparable {
        /// <summary>
        /// The three backing fields of fileDaXmlTabbles3 are internal and have no setters here.
        /// Only partialPath is exposed, through fix3PartialPath.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string partialPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string detail;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool flag;

        /// <summary>
        /// Field index 0 of the record. The property is read-only and returns the stored path
        /// string as is.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string fix3PartialPath {
            [DebuggerNonUserCode]
            get {
                return this.partialPath;
            }
        }
    }
}
