using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One entry of a list of rules or of files tagged by a rule: its icons and its description.
    /// </summary>
    public partial class ucRuleListItem : UserControl
    {
        public ucRuleListItem()
        {
            InitializeComponent();
        }

        /// <summary>The rule this entry stands for, when it stands for a rule.</summary>
        public FSharpOption<Tabbles_decl.logicalRule> Rule;

        /// <summary>The tagging this entry stands for, when it stands for a file tagged by a rule.</summary>
        public FSharpOption<Tabbles_decl.appliedRuleGrouped> AppliedRule;
    }
}
