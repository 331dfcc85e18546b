/*
 * Holds one row with id, r, g, b and name as in getColorDataResult, plus id_user, id_color and
 * specialRank, all bound through Column attributes to private fields that LINQ to SQL fills
 * directly. Every column except name is NOT NULL and maps to a non-nullable int or byte. The class
 * holds no ordering logic, so the rows come in whatever order the query returns them.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getColorsInPaletteOfUserSortedResult {
        
        private int _id;
        
        private byte _r;
        
        private byte _g;
        
        private byte _b;
        
        private string _name;
        
        private int _id_user;
        
        private int _id_color;
        
        private int _specialRank;
        
        public getColorsInPaletteOfUserSortedResult() {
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
        /// A null from the database in r, g or b cannot be stored in a byte, so LINQ to SQL rejects
        /// such a row instead of reading 0.
        /// </summary>
        [Column(Storage="_r", DbType="TinyInt NOT NULL")]
        public byte r {
            get {
                return this._r;
            }
            set {
                if ((this._r != value)) {
                    this._r = value;
                }
            }
        }
        
        [Column(Storage="_g", DbType="TinyInt NOT NULL")]
        public byte g {
            get {
                return this._g;
            }
            set {
                if ((this._g != value)) {
                    this._g = value;
                }
            }
        }
        
        [Column(Storage="_b", DbType="TinyInt NOT NULL")]
        public byte b {
            get {
                return this._b;
            }
            set {
                if ((this._b != value)) {
                    this._b = value;
                }
            }
        }
        
        /// <summary>
        /// name is the only nullable column here: NVarChar(50), with the length cap held only in
        /// DbType.
        /// </summary>
        [Column(Storage="_name", DbType="NVarChar(50)")]
        public string name {
            get {
                return this._name;
            }
            set {
                if ((this._name != value)) {
                    this._name = value;
                }
            }
        }
        
        /// <summary>
        /// id_user and id_color are independent ints; nothing here checks that id_color matches id
        /// or relates the two to each other.
        /// </summary>
        [Column(Storage="_id_user", DbType="Int NOT NULL")]
        public int id_user {
            get {
                return this._id_user;
            }
            set {
                if ((this._id_user != value)) {
                    this._id_user = value;
                }
            }
        }
        
        [Column(Storage="_id_color", DbType="Int NOT NULL")]
        public int id_color {
            get {
                return this._id_color;
            }
            set {
                if ((this._id_color != value)) {
                    this._id_color = value;
                }
            }
        }
        
        /// <summary>
        /// specialRank accepts the full int range, negatives included, and the class attaches no
        /// meaning or bounds to it.
        /// </summary>
        [Column(Storage="_specialRank", DbType="Int NOT NULL")]
        public int specialRank {
            get {
                return this._specialRank;
            }
            set {
                if ((this._specialRank != value)) {
                    this._specialRank = value;
                }
            }
        }
    }
}
