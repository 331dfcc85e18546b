/*
 * Holds one row with id, r, g, b and name, the same column names as exportDbResult but with id, r,
 * g and b declared NOT NULL. Those four therefore map to plain int and byte and always carry a
 * value once a row is read, and only name may be null.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getColorDataResult {
        
        private int _id;
        
        private byte _r;
        
        private byte _g;
        
        private byte _b;
        
        private string _name;
        
        public getColorDataResult() {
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
        /// TinyInt NOT NULL maps to byte, so each of r, g and b lies between 0 and 255.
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
        /// The 50-character cap exists only in DbType; this setter accepts a string of any length.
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
    }
}
