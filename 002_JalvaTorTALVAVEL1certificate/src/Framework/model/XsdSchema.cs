using System.Text;
using JalvaTor.Framework.util;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Схема XSD, хранимая в базе в зашифрованном виде.
	/// </summary>
	[Class(Table = "XSD_SCHEMA", NameType = typeof(XsdSchema), Lazy = false)]
	public class XsdSchema : AbstractModel
	{
		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		/// <summary>Имя файла схемы без папки.</summary>
		[Property(0, Column = "FILENAME", Length = 255)]
		public virtual string FileName { get; set; }

		/// <summary>Содержимое, зашифрованное AESDecryptor.Encrypt.</summary>
		[Property(0, Column = "FILECONTENT")]
		public virtual byte[] FileContent { get; set; }

		public virtual string DecryptedContent
		{
			get { return Encoding.UTF8.GetString(AESDecryptor.Decrypt(FileContent)); }
		}

		public override string getDescription()
		{
			return FileName;
		}
	}
}
