/*
 * Holds one row of a LINQ to SQL result with id, disk_Id, path, readable_name, id_tabble,
 * id_user_owner and the nullable ids idCt and idFile. The three strings are NVarChar NOT NULL with
 * CanBeNull=false, so LINQ to SQL treats them as required, yet their setters accept null like any
 * string property. The four ints are NOT NULL and always hold a value once a row is read; only
 * idCt and idFile may be null.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getDataOfFshResult {
        
        private int _id;
        
        private string _disk_Id;
        
        private string _path;
        
        private string _readable_name;
        
        private int _id_tabble;
        
        private int _id_user_owner;
        
        private System.Nullable<int> _idCt;
        
        private System.Nullable<int> _idFile;
        
        public getDataOfFshResult() {
        }
        
        [Column(Storage="_id", DbType="Int NOT NULL")]
        public int id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this._id = value;
                }
            }
        }
        
        /// <summary>
        /// disk_Id, path and readable_name are capped at 50, 255 and 200 characters in DbType only;
        /// nothing here truncates or rejects longer text.
        /// </summary>
        [Column(Storage="_disk_Id", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string disk_Id {
            get {
                return this._disk_Id;
            }
            set {
                if ((this._disk_Id != value)) {
                    this._disk_Id = value;
                }
            }
        }
        
        [Column(Storage="_path", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string path {
            get {
                return this._path;
            }
            set {
                if ((this._path != value)) {
                    this._path = value;
                }
            }
        }
        
        [Column(Storage="_readable_name", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string readable_name {
            get {
                return this._readable_name;
            }
            set {
                if ((this._readable_name != value)) {
                    this._readable_name = value;
                }
            }
        }
        
        /// <summary>
        /// id_tabble and id_user_owner are plain ints, with no range check and no check against any
        /// other table.
        /// </summary>
        [Column(Storage="_id_tabble", DbType="Int NOT NULL")]
        public int id_tabble {
            get {
                return this._id_tabble;
            }
            set {
                if ((this._id_tabble != value)) {
                    this._id_tabble = value;
                }
            }
        }
        
        [Column(Storage="_id_user_owner", DbType="Int NOT NULL")]
        public int id_user_owner {
            get {
                return this._id_user_owner;
            }
            set {
                if ((this._id_user_owner != value)) {
                    this._id_user_owner = value;
                }
            }
        }
        
        /// <summary>
        /// idCt and idFile use int?, so null is distinct from 0; the lifted != in the setter stores
        /// a change from null to 4 and skips null over null.
        /// </summary>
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
    }
}
