using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class metadataDocOle
{
    internal sealed partial class OpenDocumentComputation
    {
        /// <summary>
        /// Opens the document read-only and reads its custom properties as (name, value) pairs,
        /// in the file's order. An element that is not a property throws InvalidCastException,
        /// which the surrounding try-with turns into the invalid-file result.
        /// </summary>
        public override FSharpAsync<Misc.resultGetTagsFromDocument> Invoke(Unit unitVar)
        {
            this.doc.Open(this.docPath, true);
            DSOFile.CustomProperties props = this.doc.CustomProperties;
            List<Tuple<string, string>> pairs = new List<Tuple<string, string>>();
            if (props != null)
            {
                IEnumerator e = new CustomPropertiesEnumeratorFactory(props).Invoke(null);
                while (EnumeratorMoveNext.Instance.Invoke(e))
                {
                    DSOFile.CustomProperty p = CustomPropertyCurrentSelector.Instance.Invoke(e);
                    string value = p.Value == null ? "" : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                    pairs.Add(Tuple.Create(p.Name ?? "", value));
                }
            }
            Misc.resultGetTagsFromDocument result = Misc.resultGetTagsFromDocument.NewRgtpOk(ListModule.OfSeq(pairs));
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new SuccessWrapperFirst(result));
        }
    }
}
