/*
 * Holds one row of a LINQ to SQL result with an id, three TinyInt columns r, g and b, and a name,
 * each bound by a Column attribute to the private field named in Storage. Every column here allows
 * null, so the value columns use Nullable types and any of them may come back empty. When
 * materializing rows, LINQ to SQL writes those fields directly, so the property setters run only
 * when other code assigns them.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class exportDbResult {
        
        private System.Nullable<int> _id;
        
        private System.Nullable<byte> _r;
        
        private System.Nullable<byte> _g;
        
        private System.Nullable<byte> _b;
        
        private string _name;
        
        public exportDbResult() {
        }
        
        [Column(Storage="_id", DbType="Int")]
        public System.Nullable<int> id {
            get {
                return this._id;
            }
            set {
                // The lifted != on int? is true when exactly one side is null or both sides hold
                // different numbers, so assigning null over null, or 5 over 5, skips the store.
                if ((this._id != value)) {
                    this._id = value;
                }
            }
        }
        
        [Column(Storage="_r", DbType="TinyInt")]
        public System.Nullable<byte> r {
            get {
                return this._r;
            }
            set {
                if ((this._r != value)) {
                    this._r = value;
                }
            }
        }
        
        [Column(Storage="_g", DbType="TinyInt")]
        public System.Nullable<byte> g {
            get {
                return this._g;
            }
            set {
                if ((this._g != value)) {
                    this._g = value;
                }
            }
        }
        
        [Column(Storage="_b", DbType="TinyInt")]
        public System.Nullable<byte> b {
            get {
                return this._b;
            }
            set {
                if ((this._b != value)) {
                    this._b = value;
                }
            }
        }
        
        [Column(Storage="_name", DbType="NVarChar(MAX)")]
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
