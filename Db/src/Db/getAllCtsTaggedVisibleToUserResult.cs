/*
 * Holds one row of a LINQ to SQL result made of spid, two ids and three groups of columns sharing
 * the prefixes fi, u and g. Each column is bound through its Column attribute to the private field
 * named in Storage, which LINQ to SQL fills directly when reading rows. Only spid is declared NOT
 * NULL. Every other column maps to a nullable type or a string, so any of them may be null in a
 * given row, and callers need to test before using .Value.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getAllCtsTaggedVisibleToUserResult {
        
        private int _spid;
        
        private System.Nullable<int> _idCt;
        
        private System.Nullable<int> _idLocal;
        
        private string _fiDiskId;
        
        private System.Nullable<bool> _fiIsDir;
        
        private string _fiPath;
        
        private string _uDesc;
        
        private System.Nullable<int> _uOwner;
        
        private string _uUrl;

        private string _gCmdLine;
        
        private string _gDesc;
        
        private System.Nullable<int> _gIcon;
        
        private System.Nullable<int> _gOwner;

        public getAllCtsTaggedVisibleToUserResult() {
        }
        
        /// <summary>
        /// As a plain int, spid has no empty state: LINQ to SQL raises an error when materializing
        /// a row where this column is null, instead of storing 0.
        /// </summary>
        [Column(Storage="_spid", DbType="Int NOT NULL")]
        public int spid {
            get {
                return this._spid;
            }
            set {
                // For non-nullable ints the guard is a direct comparison; setting 7 when the field
                // already holds 7 leaves it untouched, and nothing else observes the assignment
                // either way.
                if ((this._spid != value)) {
                    this._spid = value;
                }
            }
        }
        
        [Column(Storage="_idCt", DbType="Int")]
        public System.Nullable<int> idCt {
            get {
                return this._idCt;
            }
            set {
                if ((this._idCt != value)) {
                    this._idCt = value;
                }
            }
        }
        
        [Column(Storage="_idLocal", DbType="Int")]
        public System.Nullable<int> idLocal {
            get {
                return this._idLocal;
            }
            set {
                if ((this._idLocal != value)) {
                    this._idLocal = value;
                }
            }
        }
        
        /// <summary>
        /// fiDiskId, fiPath, uDesc, uUrl, gCmdLine and gDesc are all NVarChar(MAX), so the column
        /// type imposes no length limit, and none of the setters checks length or content.
        /// </summary>
        [Column(Storage="_fiDiskId", DbType="NVarChar(MAX)")]
        public string fiDiskId {
            get {
                return this._fiDiskId;
            }
            set {
                // string != compares characters rather than references, so assigning an equal copy
                // of the current text skips the store, while null versus an empty string counts as
                // a change.
                if ((this._fiDiskId != value)) {
                    this._fiDiskId = value;
                }
            }
        }
        
        /// <summary>
        /// Bit NULL maps to bool?, giving three states; reading .Value on a null fiIsDir throws,
        /// whereas comparing fiIsDir == true simply yields false.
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
        
        [Column(Storage="_uDesc", DbType="NVarChar(MAX)")]
        public string uDesc {
            get {
                return this._uDesc;
            }
            set {
                if ((this._uDesc != value)) {
                    this._uDesc = value;
                }
            }
        }
        
        [Column(Storage="_uOwner", DbType="Int")]
        public System.Nullable<int> uOwner {
            get {
                return this._uOwner;
            }
            set {
                if ((this._uOwner != value)) {
                    this._uOwner = value;
                }
            }
        }
        
        [Column(Storage="_uUrl", DbType="NVarChar(MAX)")]
        public string uUrl {
            get {
                return this._uUrl;
            }
            set {
                if ((this._uUrl != value)) {
                    this._uUrl = value;
                }
            }
        }
        
        [Column(Storage="_gCmdLine", DbType="NVarChar(MAX)")]
        public string gCmdLine {
            get {
                return this._gCmdLine;
            }
            set {
                if ((this._gCmdLine != value)) {
                    this._gCmdLine = value;
                }
            }
        }
        
        [Column(Storage="_gDesc", DbType="NVarChar(MAX)")]
        public string gDesc {
            get {
                return this._gDesc;
            }
            set {
                if ((this._gDesc != value)) {
                    this._gDesc = value;
                }
            }
        }
        
        [Column(Storage="_gIcon", DbType="Int")]
        public System.Nullable<int> gIcon {
            get {
                return this._gIcon;
            }
            set {
                if ((this._gIcon != value)) {
                    this._gIcon = value;
                }
            }
        }
        
        [Column(Storage="_gOwner", DbType="Int")]
        public System.Nullable<int> gOwner {
            get {
                return this._gOwner;
            }
            set {
                if ((this._gOwner != value)) {
                    this._gOwner = value;
                }
            }
        }
    }
}
