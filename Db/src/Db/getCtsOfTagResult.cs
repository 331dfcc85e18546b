/*
 * Holds one row of a LINQ to SQL result keyed by idTaggable, with three groups of nullable
 * columns: idFile with the fi columns, idUrl with the url columns, and idGen with the gen columns.
 * Each property is bound by its Column attribute to the private field named in Storage, which LINQ
 * to SQL fills directly. Only idTaggable is NOT NULL and every other value may be null, so a
 * consumer has to check which group holds data before reading it.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getCtsOfTagResult {
        
        private int _idTaggable;
        
        private System.Nullable<int> _idFile;
        
        private string _fiPath;
        
        private System.Nullable<bool> _fiIsDir;
        
        private string _fiDiskId;
        
        private System.Nullable<int> _idUrl;
        
        private string _urlUrl;
        
        private string _urlDesc;
        
        private System.Nullable<int> _urlIdOwner;
        
        private System.Nullable<int> _idGen;
        
        private string _genCmdLine;
        
        private string _genDesc;
        
        private System.Nullable<int> _genIdOwner;

        private string _genDesc1;
        
        private System.Nullable<int> _genIcon;
        
        public getCtsOfTagResult() {
        }
        
        /// <summary>
        /// idTaggable maps to a plain int, so a row with a null here cannot be read into this type.
        /// </summary>
        [Column(Storage="_idTaggable", DbType="Int NOT NULL")]
        public int idTaggable {
            get {
                return this._idTaggable;
            }
            set {
                if ((this._idTaggable != value)) {
                    this._idTaggable = value;
                }
            }
        }
        
        [Column(Storage="_idFile", DbType="Int")]
        public System.Nullable<int> idFile {
            get {
                return this._idFile;
            }
            set {
                if ((this._idFile != value)) {
                    this._idFile = value;
                }
            }
        }
        
        [Column(Storage="_fiPath", DbType="NVarChar(MAX)")]
        public string fiPath {
            get {
                return this._fiPath;
            }
            set {
                if ((this._fiPath != value)) {
                    this._fiPath = value;
                }
            }
        }
        
        /// <summary>
        /// fiIsDir is a nullable Bit, so it has three states, and reading .Value on null throws.
        /// </summary>
        [Column(Storage="_fiIsDir", DbType="Bit")]
        public System.Nullable<bool> fiIsDir {
            get {
                return this._fiIsDir;
            }
            set {
                if ((this._fiIsDir != value)) {
                    this._fiIsDir = value;
                }
            }
        }
        
        /// <summary>
        /// fiDiskId is capped at 250 characters here, while getAllCtsTaggedVisibleToUserResult maps
        /// a column of the same name as NVarChar(MAX); the cap lives only in DbType, and the setter
        /// does not enforce it.
        /// </summary>
        [Column(Storage="_fiDiskId", DbType="NVarChar(250)")]
        public string fiDiskId {
            get {
                return this._fiDiskId;
            }
            set {
                if ((this._fiDiskId != value)) {
                    this._fiDiskId = value;
                }
            }
        }
        
        [Column(Storage="_idUrl", DbType="Int")]
        public System.Nullable<int> idUrl {
            get {
                return this._idUrl;
            }
            set {
                if ((this._idUrl != value)) {
                    this._idUrl = value;
                }
            }
        }
        
        [Column(Storage="_urlUrl", DbType="NVarChar(MAX)")]
        public string urlUrl {
            get {
                return this._urlUrl;
            }
            set {
                if ((this._urlUrl != value)) {
                    this._urlUrl = value;
                }
            }
        }
        
        /// <summary>
        /// urlDesc, genDesc and genDesc1 are NVarChar(200) and genCmdLine is NVarChar(250), while
        /// urlUrl and fiPath have no cap.
        /// </summary>
        [Column(Storage="_urlDesc", DbType="NVarChar(200)")]
        public string urlDesc {
            get {
                return this._urlDesc;
            }
            set {
                if ((this._urlDesc != value)) {
                    this._urlDesc = value;
                }
            }
        }
        
        [Column(Storage="_urlIdOwner", DbType="Int")]
        public System.Nullable<int> urlIdOwner {
            get {
                return this._urlIdOwner;
            }
            set {
                if ((this._urlIdOwner != value)) {
                    this._urlIdOwner = value;
                }
            }
        }
        
        /// <summary>
        /// idGen, like idFile and idUrl, is an int?; with the lifted != in the setter, replacing
        /// null with 3 stores it, while null over null does nothing.
        /// </summary>
        [Column(Storage="_idGen", DbType="Int")]
        public System.Nullable<int> idGen {
            get {
                return this._idGen;
            }
            set {
                if ((this._idGen != value)) {
                    this._idGen = value;
                }
            }
        }
        
        [Column(Storage="_genCmdLine", DbType="NVarChar(250)")]
        public string genCmdLine {
            get {
                return this._genCmdLine;
            }
            set {
                if ((this._genCmdLine != value)) {
                    this._genCmdLine = value;
                }
            }
        }
        
        [Column(Storage="_genDesc", DbType="NVarChar(200)")]
        public string genDesc {
            get {
                return this._genDesc;
            }
            set {
                if ((this._genDesc != value)) {
                    this._genDesc = value;
                }
            }
        }
        
        [Column(Storage="_genIdOwner", DbType="Int")]
        public System.Nullable<int> genIdOwner {
            get {
                return this._genIdOwner;
            }
            set {
                if ((this._genIdOwner != value)) {
                    this._genIdOwner = value;
                }
            }
        }
        
        /// <summary>
        /// genDesc1 is a column of its own, separate from genDesc; the two fields are set and
        /// compared independently, and either may be null while the other holds text.
        /// </summary>
        [Column(Storage="_genDesc1", DbType="NVarChar(200)")]
        public string genDesc1 {
            get {
                return this._genDesc1;
            }
            set {
                if ((this._genDesc1 != value)) {
                    this._genDesc1 = value;
                }
            }
        }
        
        /// <summary>
        /// genIcon is a nullable int with no range check, and null and 0 are distinct values.
        /// </summary>
        [Column(Storage="_genIcon", DbType="Int")]
        public System.Nullable<int> genIcon {
            get {
                return this._genIcon;
            }
            set {
                if ((this._genIcon != value)) {
                    this._genIcon = value;
                }
            }
        }
    }
}
