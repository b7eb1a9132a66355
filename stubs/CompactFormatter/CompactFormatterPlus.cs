// Stand-in for CompactFormatter.CompactFormatterPlus (CompactFormatter library): serializes an object graph to a stream
// and back. A DataSet (what the sync client and server exchange) is written as its XML schema followed by its DiffGram,
// so tables, keys, column types/DateTimeMode and every row with its RowState (Added, Modified with original values,
// Deleted with original values, Unchanged) survive the round trip. Any other serializable object goes through the
// BinaryFormatter.
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace CompactFormatter
{
	public class CompactFormatterPlus
	{
		const byte NullTag = 0;
		const byte DataSetTag = 1;
		const byte ObjectTag = 2;

		public void Serialize(Stream serializationStream, object graph)
		{
			if (serializationStream == null)
				throw new ArgumentNullException("serializationStream");
			BinaryWriter writer = new BinaryWriter(serializationStream, Encoding.UTF8);
			DataSet dataSet = graph as DataSet;
			if (graph == null)
			{
				writer.Write(NullTag);
			}
			else if (dataSet != null)
			{
				writer.Write(DataSetTag);
				StringWriter schema = new StringWriter();
				dataSet.WriteXmlSchema(schema);
				writer.Write(schema.ToString());
				StringWriter diffGram = new StringWriter();
				dataSet.WriteXml(diffGram, XmlWriteMode.DiffGram);
				writer.Write(diffGram.ToString());
			}
			else
			{
				writer.Write(ObjectTag);
				writer.Flush();
				new BinaryFormatter().Serialize(serializationStream, graph);
			}
			writer.Flush();
		}

		public object Deserialize(Stream serializationStream)
		{
			if (serializationStream == null)
				throw new ArgumentNullException("serializationStream");
			BinaryReader reader = new BinaryReader(serializationStream, Encoding.UTF8);
			byte tag = reader.ReadByte();
			switch (tag)
			{
				case NullTag:
					return null;
				case DataSetTag:
					DataSet dataSet = new DataSet();
					dataSet.ReadXmlSchema(new StringReader(reader.ReadString()));
					string diffGram = reader.ReadString();
					bool enforceConstraints = dataSet.EnforceConstraints;
					dataSet.EnforceConstraints = false;
					dataSet.ReadXml(new StringReader(diffGram), XmlReadMode.DiffGram);
					dataSet.EnforceConstraints = enforceConstraints;
					return dataSet;
				case ObjectTag:
					return new BinaryFormatter().Deserialize(serializationStream);
				default:
					throw new InvalidDataException("Unknown CompactFormatterPlus tag " + tag);
			}
		}
	}
}
