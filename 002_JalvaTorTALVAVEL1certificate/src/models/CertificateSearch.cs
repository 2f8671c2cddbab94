using System;
using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Сертификаты об исследованиях (испытаниях) партии продукции,
    /// найденные при поиске
    /// </summary>
    [ClassAttribute(NameType = typeof(CertificateSearch), Table = "CERTIFICATE_SEARCH", Lazy = false)]
    public class CertificateSearch : AbstractModel
    {

        /// <summary>
        /// конструктор
        /// </summary>
        public CertificateSearch()
        {
            
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="id">УИ док.</param>
        /// <param name="goodTitle">наименование продукции</param>
        public CertificateSearch(int id, String goodTitle) {
            // The id is set by the caller, since this mapping declares no generator for it.
            this.id = id;
            this.title = goodTitle;
        }


        /// <summary>
        /// Only id and title are mapped; a search result carries nothing more of the certificate.
        /// </summary>
        private int id;
        private string title;



        /// <summary>
        /// УИ док.
        /// </summary>
        [Id(TypeType = typeof(int), Column = "ID", Name = "Id")]
        public virtual int Id
        {
            // With no generator, the id given here is the key NHibernate uses to identify the row.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Полное наименование продукции (судна), на которую
        /// распространяется действие Сертификата
        /// </summary>
        [Property(Column = "TITLE", TypeType = typeof(String))]
        public virtual String Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Возвращает описание объекта
        /// </summary>
        public override string getDescription()
        {
            // Only the id goes into the description; the title is left out.
            return "(" + id + ")";
        }


    }
}
