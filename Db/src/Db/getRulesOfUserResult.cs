/*
 * Holds one row of a LINQ to SQL result with an id, two text columns regexp and pattern_end, a
 * show_popup flag, id_user_owner, four pattern flags and id1. Each property is bound through its
 * Column attribute to the private field named in Storage, which LINQ to SQL fills directly when
 * reading rows. Every column except regexp and pattern_end is NOT NULL, so the ints and bools
 * always hold a value and only the two strings may be null.
 */
namespace Db {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    public class getRulesOfUserResult {
        
        private int _id;
        
        private string _regexp;
        
        private string _pattern_end;
        
        private bool _show_popup;
        
        private int _id_user_owner;
        
        private bool _pattern_match_whole_word;
        
        private bool _pattern_match_whole_path;
        
        private bool _pattern_neg_match_whole_word;
        
        private bool _pattern_neg_whole_path;
        
        private int _id1;

        public getRulesOfUserResult() {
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
        /// regexp is stored as plain NVarChar(MAX) text; nothing here parses or validates it as a
        /// pattern, so a malformed one passes through unchanged.
        /// </summary>
        [Column(Storage="_regexp", DbType="NVarChar(MAX)")]
        public string regexp {
            get {
                return this._regexp;
            }
            set {
                if ((this._regexp != value)) {
                    this._regexp = value;
                }
            }
        }
        
        /// <summary>
        /// pattern_end has no length cap and may be null independently of regexp.
        /// </summary>
        [Column(Storage="_pattern_end", DbType="NVarChar(MAX)")]
        public string pattern_end {
            get {
                return this._pattern_end;
            }
            set {
                if ((this._pattern_end != value)) {
                    this._pattern_end = value;
                }
            }
        }
        
        /// <summary>
        /// show_popup and the four pattern flags are Bit NOT NULL mapped to bool, so each is
        /// strictly true or false with no third state.
        /// </summary>
        [Column(Storage="_show_popup", DbType="Bit NOT NULL")]
        public bool show_popup {
            get {
                return this._show_popup;
            }
            set {
                if ((this._show_popup != value)) {
                    this._show_popup = value;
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
        /// The class places no constraint between flags; for example, pattern_match_whole_word and
        /// pattern_match_whole_path may both be true, and the neg flags are set independently of
        /// them.
        /// </summary>
        [Column(Storage="_pattern_match_whole_word", DbType="Bit NOT NULL")]
        public bool pattern_match_whole_word {
            get {
                return this._pattern_match_whole_word;
            }
            set {
                if ((this._pattern_match_whole_word != value)) {
                    this._pattern_match_whole_word = value;
                }
            }
        }
        
        [Column(Storage="_pattern_match_whole_path", DbType="Bit NOT NULL")]
        public bool pattern_match_whole_path {
            get {
                return this._pattern_match_whole_path;
            }
            set {
                if ((this._pattern_match_whole_path != value)) {
                    this._pattern_match_whole_path = value;
                }
            }
        }
        
        [Column(Storage="_pattern_neg_match_whole_word", DbType="Bit NOT NULL")]
        public bool pattern_neg_match_whole_word {
            get {
                return this._pattern_neg_match_whole_word;
            }
            set {
                if ((this._pattern_neg_match_whole_word != value)) {
                    this._pattern_neg_match_whole_word = value;
                }
            }
        }
        
        [Column(Storage="_pattern_neg_whole_path", DbType="Bit NOT NULL")]
        public bool pattern_neg_whole_path {
            get {
                return this._pattern_neg_whole_path;
            }
            set {
                if ((this._pattern_neg_whole_path != value)) {
                    this._pattern_neg_whole_path = value;
                }
            }
        }
        
        /// <summary>
        /// id1 is a separate NOT NULL int from id; the two fields are set and compared
        /// independently, and nothing here relates their values.
        /// </summary>
        [Column(Storage="_id1", DbType="Int NOT NULL")]
        public int id1 {
            get {
                return this._id1;
            }
            set {
                if ((this._id1 != value)) {
                    this._id1 = value;
                }
            }
        }
    }
}
