// IM2 server stand-in: the file service (contract IFileService, namespace http://www.evvinia.co.uk) that the client's
// FileService proxy calls at File/File.svc: UploadFile, one-way, the file's bytes in FileUploadMessage and its
// description in the MetaData SOAP header (SerialNo, FileType, FileName, FileLastWriteTime). The file is stored in
// Server_File.
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace IM2.Server
{
	public class FileService
	{
		readonly ServerDatabase db;

		public FileService(ServerDatabase db)
		{
			this.db = db;
		}

		public SoapService Service()
		{
			SoapService s = new SoapService { Name = "File", PathPattern = new Regex(@"/File/File\.svc$", RegexOptions.IgnoreCase) };
			s.Operations["UploadFile"] = UploadFile;
			s.Operations["FileUploadMessage"] = UploadFile;
			return s;
		}

		XElement UploadFile(SoapRequest request)
		{
			XElement meta = SoapHost.Child(request.Header, "MetaData");
			byte[] content = SoapHost.Base64(request.Operation, "FileByteStream");
			string fileName = SoapHost.Text(meta, "FileName");
			if (content == null || string.IsNullOrEmpty(fileName))
				throw new SoapFaultException("UploadFile needs the file's bytes and its name in the MetaData header");
			db.InTransaction((conn, tx) => ServerDatabase.Execute(conn, tx,
				"INSERT INTO Server_File (SerialNo, FileType, FileName, FileLastWriteTime, ReceivedAt, Length, Content) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
				SoapHost.Text(meta, "SerialNo"), SoapHost.Text(meta, "FileType"), fileName, SoapHost.Date(meta, "FileLastWriteTime"),
				DateTime.UtcNow, (long)content.Length, content));
			Console.WriteLine("  stored file {0} ({1} bytes)", fileName, content.Length);
			return null;
		}
	}
}
