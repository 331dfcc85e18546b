using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml.CustomProperties;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TagsResult = Misc.resultGetTagsFromDocument;

public static partial class docxTag
{
    /// <summary>
    /// The custom properties of the opened document as (name, value) pairs, in the file's order;
    /// a document without a custom properties part gives an empty list.
    /// </summary>
    internal static FSharpList<Tuple<string, string>> customPropertiesOf(FSharpOption<Properties> props)
    {
        List<Tuple<string, string>> pairs = new List<Tuple<string, string>>();
        if (props != null && props.Value != null)
        {
            foreach (CustomDocumentProperty p in props.Value.Elements<CustomDocumentProperty>())
            {
                string name = p.Name == null ? "" : (p.Name.Value ?? "");
                pairs.Add(Tuple.Create(name, p.InnerText ?? ""));
            }
        }
        return ListModule.OfSeq(pairs);
    }

    internal sealed partial class PropertiesAsyncThunk
    {
        public override FSharpAsync<TagsResult> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(TagsResult.NewRgtpOk(customPropertiesOf(this.props)));
        }
    }
}
