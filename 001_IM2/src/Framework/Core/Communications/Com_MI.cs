/*
 * XML-serialisable data classes in the Evvinia namespace, for use with XmlSerializer. FR is a base
 * with two derived forms, DFR and FFR. Each value-type field is paired with an ignored Specified
 * flag: when the flag is false the serializer leaves that element out, and on reading the
 * serializer sets the flag when the element is present.
 */
using System.Xml.Serialization;

namespace Evvinia.CEApp.Communications
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evvinia.co.uk")]
    public class MI {

        /// <summary>
        /// Item elements take the data-contract arrays namespace rather than this type's namespace,
        /// so array contents must use that namespace on both writing and reading.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] A;

        /// <summary>
        /// Written as base64 text; because IsNullable is true, a null array is sent as an explicit
        /// nil element rather than left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] I;

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] L;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evvinia.co.uk")]
    public class DF {

        public int S;

        /// <summary>
        /// Must be set to true by the sender, or S is left out of the XML even when it holds a
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSpecified;

        /// <summary>
        /// Typed as anyURI in the schema, but it is held and checked only as a plain string here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", IsNullable=true)]
        public string U;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DFR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FFR))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evvinia.co.uk")]
    public class FR {

        public int C;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string N;

        /// <summary>
        /// V follows the same rule as C: it is written only when VSpecified is true.
        /// </summary>
        public int V;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VSpecified;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evvinia.co.uk")]
    public class DFR : FR {

        /// <summary>
        /// A null array is sent as a nil element rather than as an empty list.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DF[] D;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evvinia.co.uk")]
    public class FFR : FR {

        public int S;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSpecified;

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", IsNullable=true)]
        public string U;
    }
}
