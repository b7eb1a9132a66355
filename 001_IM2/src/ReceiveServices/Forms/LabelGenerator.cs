using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Evvinia.Bluetooth.Printing.Labels
{
    /// <summary>
    /// Makes the text a printer prints for a label: the label's data serialised to XML and transformed by an XSLT
    /// stylesheet (a custom one, or the file named after the label's class in the template folder). The printer's
    /// friendly name is passed to the stylesheet as the parameter "printer".
    /// </summary>
    public class LabelGenerator
    {
        private readonly IPrinter printer;
        private readonly string templateFolder;

        public LabelGenerator(IPrinter printer, string templateFolder)
        {
            this.printer = printer;
            this.templateFolder = templateFolder ?? string.Empty;
        }

        public string GetLabel<TLabel>(TLabel label) where TLabel : ILabel
        {
            string templateFile = Path.Combine(templateFolder, label.GetType().Name + ".xsl");
            return Transform(label, File.ReadAllText(templateFile));
        }

        public string GetLabelCustom<TLabel>(TLabel label, string xslt) where TLabel : ILabel
        {
            return string.IsNullOrEmpty(xslt) ? GetLabel(label) : Transform(label, xslt);
        }

        private string Transform(ILabel label, string xslt)
        {
            var data = new XmlDocument();
            using (var writer = data.CreateNavigator().AppendChild())
            {
                new XmlSerializer(label.GetType()).Serialize(writer, label);
            }

            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(xslt)))
            {
                transform.Load(reader);
            }

            var arguments = new XsltArgumentList();
            arguments.AddParam("printer", string.Empty, printer != null ? printer.FriendlyName ?? string.Empty : string.Empty);

            using (var output = new StringWriter())
            {
                transform.Transform(data, arguments, output);
                return output.ToString();
            }
        }
    }
}
