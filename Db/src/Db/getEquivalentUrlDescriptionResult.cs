/*
 * Holds a single description column, an NVarChar(200) declared NOT NULL with CanBeNull=false, so
 * LINQ to SQL treats it as required, although the setter itself still accepts null.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getEquivalentUrlDescriptionResult {
        
        private string _description;
        
        public getEquivalentUrlDescriptionResult() {
        }
        
        [Column(Storage="_description", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this._description = value;
                }
            }
        }
    }
}
