/*
 * Keeps the Okcod reference table: one shared instance, a full refresh from a downloaded XML file,
 * a delete-all helper and lookup by code. UpdateReference reads the content as UTF-8 and parses it
 * with the okcod.xsd schema name. It then clears the table, inserts the parsed items one at a
 * time, and finally records the downloaded file version for the workstation. Because the version
 * is written last, an error while parsing, clearing or saving leaves the previously stored version
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using NHibernate;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using ArmFileVersionManager = JalvaTor.Framework.manager.ArmFileVersionManager;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class OkcodManager : Framework.manager.OrmModelManager<Okcod>, IOkcodManager
    {
        /// <summary>
        /// The instance is held in a nested class, so the runtime's static initialization creates
        /// it once and thread-safely.
        /// </summary>
        private class Nested
        {
            internal static readonly OkcodManager OkcodManager = new OkcodManager();
        }

        public static OkcodManager Instance
        {
            get { return Nested.OkcodManager; }
        }

        // реализация базового класса OrmModelManager
        public override Type getModelClass()
        {
            return typeof(Okcod);
        }

        /// <summary>
        /// Обновляет справочник стран OKCODE, используя оригинал справочника из XML файла,
        /// закачанного с сервера десятичного классификатора ВП
        /// </summary>
        /// <param name="arm">Текущее рабочее место</param>
        /// <param name="obj">Объект события, полученный при обработке ответа от сервера десятичного классификатора,
        /// необходим для получения XML файла</param>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs obj)
        {
            StreamReader reader = new StreamReader(obj.Content, Encoding.UTF8);
            string xml = reader.ReadToEnd();
            // Empty content returns early and leaves both the table and the stored version
            // untouched.
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            try
            {
                IList<Okcod> list = XmlParser.ParseOkcod(xml, @"okcod.xsd");
                // An empty parse result also returns before ClearReference, so existing rows are
                // only removed when there is data to replace them.
                if (list == null || list.Count == 0)
                {
                    return;
                }

                // ClearReference commits its delete in its own transaction, so the inserts below
                // run apart from it.
                this.ClearReference();

                foreach (Okcod item in list)
                {
                    // A failing item is skipped and the loop continues. For example, if two parsed
                    // items share a code, the first is kept and the rest are still inserted.
                    try
                    {
                        createModel(item);
                    }
                    catch (Exception)
                    {
                        // В справочнике ключ представляет собой краткий код страны, он не может дублироваться
                        continue;
                    }
                }

                SaveReferenceFileVersion(arm, obj.FileVersion);
            }
            catch (AppParseException exception)
            {
                throw exception;
            }
            catch (AppException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                // Failures other than AppException are wrapped under error_update_reference_okcod.
                throw new AppException("error_update_reference_okcod", exception);
            }
        }

        // Сохраняет в базе данных версию справочника OKCOD коды
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            var manager = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = manager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
            {
                return;
            }

            try
            {
                // A version string that is not an integer makes int.Parse throw. That error is
                // wrapped under a key ending in the file name; for a name X the key is
                // error_save_fileversion_reference_X.
                armFileVersion.Version = int.Parse(fileVersion.version);
                manager.updateModel(armFileVersion);
            }
            catch (AppException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, exception);
            }
        }

        /// <summary>
        /// Очистка справочника 
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();

                // The query form of Delete removes every object that the HQL matches. The Flush
                // sends those deletes before the commit.
                session.Delete("FROM Okcod okcod");
                SessionManager.GetSession().Flush();

                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw new AppException("system_error", exception);
            }
        }

        public Okcod FindByCode(string code)
        {
            // Exact match on Code. When several rows share a code, the first row in the returned
            // list is used, and null is returned when nothing matches.
            ICollection<Expression> expressionList = new List<Expression> { new Expression(Condition.EQ, "Code", false, false, null, code) };
            IList<Okcod> listOkcod = getList(null, expressionList, null).RetList;
            if (listOkcod != null && listOkcod.Count > 0)
            {
                return listOkcod[0];
            }
            return null;
        }
    }
}
