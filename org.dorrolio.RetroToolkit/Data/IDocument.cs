/*
 * One requirement document, high or low level by Type, holding its weighted keyword terms and the
 * candidate links found for it.
 */
using System;
using System.ComponentModel;

namespace org.dorrolio.RetroToolkit.Data
{
    public interface IDocument
    {


        string ID { get; set; }
        string Description { get; set; }
        string Status { get; set; }
        string DocType { get; set; }
        DocumentType Type { get; set; }
        IDocumentTermCollection Keywords { get; set; }
        ICandidateLinkCollection CandidateLinks { get; set; }

    }//IDocument
}
