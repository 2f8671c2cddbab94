/*
 * Keeps the Wmicod reference table: one shared instance, lookups by code and by title, and two
 * ways to refill the table. InsertNewData replaces all rows inside one transaction that it opens,
 * commits or rolls back, and it always closes the session. UpdateReference follows the download
 * path: it decodes the XML as UTF-8, parses it with the wmi.xsd schema name, empties the table
 * through the separately committed ClearReference, inserts the items one by one, and records the
 * file version for the workstation. DeleteAllRows serves only InsertNewData and relies on that
 * method's open session and transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NHibernate;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using ArmFileVersionManager = JalvaTor.Framework.manager.ArmFileVersionManager;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class WmiManager : Framework.manager.OrmModelManager<Wmicod>, IWmiManager
    {
        private class Nested
        {
            /// <summary>
            /// The nested holder lets the runtime's static initialization create the single
            /// instance once and thread-safely.
            /// </summary>
            internal static readonly WmiManager WmiManager = new WmiManager();            
        }
        
        public static WmiManager Instance
        {
            get { return Nested.WmiManager; }
        }

        // реализация базового класса OrmModelManager
        public override Type getModelClass()
        {
            return typeof(Wmicod);
        }

        private void DeleteAllRows(ISession session)
        {
            // A missing or closed session fails before any query runs.
            if(session == null || !session.IsOpen)
                throw new AppException("error_wmi_deleteallrows");

            try
            {
                // Removes every Wmicod row in the caller's transaction, which goes on to insert the
                // new rows in the same session.
                session.Delete("FROM Wmicod");
                session.Flush();                
            }
            catch (Exception exception)
            {
                // Every failure here is wrapped under the same key as the closed-session case.
                throw new AppException("error_wmi_deleteallrows", exception);
            }
        }

        // Вставляет в БД список WMI 
        public void InsertNewData(IList<Wmicod> list)
        {
            try
            {
                var session = SessionManager.GetSession();
                // This throw happens inside the try block. It is therefore caught below like any
                // other failure and surfaces as the error_system AppException, with this one as
                // its inner exception.
                if (session == null)
                    throw new AppException("error_database_connection");

                SessionManager.BeginTransaction();
                // An empty list still deletes every row and commits, which leaves the table empty.
                DeleteAllRows(session);

                // The delete and the inserts are one transaction: if the loop fails, the rollback
                // leaves the old rows.
                foreach (Wmicod wmi in list)
                {
                    createModelInTransaction(session, wmi);
                }
                SessionManager.CommitTransaction();
            }
            catch (Exception exception)
            {
                SessionManager.RollbackTransaction();
                // Unlike the other methods here, this wraps AppExceptions as well, so callers
                // always see the error_system key.
                throw new AppException("error_system", exception);
            }
            finally
            {
                // The session is closed whether the transaction committed or rolled back.
                SessionManager.CloseSession();
            }
        }

        // Возвращает список WMI HIE, title которых содержит заданный текст 
        public IList<Wmicod> GetWmiByTitleMask(string title)
        {
            ICollection<Expression> expressionList = new List<Expression> { new Expression(Condition.ILIKE, "Title", false, false, null, title) };
            // Returns the full RetList from getList rather than only its first element.
            return getList(null, expressionList, null).RetList;
        }

        // Возвращает WMI HIE по краткому коду
        public Wmicod GetWmiByCode(string code)
        {
            ICollection<Expression> expressionList = new List<Expression> { new Expression(Condition.EQ, "Code", false, false, null, code) };
            // When several rows match, the first row is returned, and null is returned when none
            // match.
            IList<Wmicod> listWmi = getList(null, expressionList, null).RetList;
            if (listWmi != null && listWmi.Count > 0)
            {
                return listWmi[0];
            }
            return null;
        }

        /// <summary>
        /// Обновляет справочник стран по HIE, используя оригинал справочника из XML файла,
        /// закачанного с сервера десятичного классификатора ВП
        /// </summary>
        /// <param name="arm">Текущее рабочее место</param>
        /// <param name="obj">Объект события, полученный при обработке ответа от сервера десятичного классификатора,
        /// необходим для получения XML файла</param>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs obj)
        {
            StreamReader reader = new StreamReader(obj.Content, Encoding.UTF8);
            string xml = reader.ReadToEnd();
            // Blank content ends the update before the table or the stored version is touched.
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            try
            {
                IList<Wmicod> list = XmlParser.ParseWmi(xml, @"wmi.xsd");
                // An empty parse result returns before anything is deleted.
                if (list == null || list.Count == 0)
                {
                    return;
                }
                
                // The delete is committed here on its own, so the table stays empty until the
                // inserts below succeed.
                this.ClearReference();

                foreach (Wmicod item in list)
                {
                    try
                    {
                        // An insert failure drops only that item; the remaining items are still
                        // inserted and the version is still recorded.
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
                // Non-App exceptions are wrapped under error_update_reference_wmi.
                throw new AppException("error_update_reference_wmi", exception);
            }
        }

        // Сохраняет в базе данных версию справочника WMI коды
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            var manager = ArmFileVersionManager.Instance;
            // The version is saved only when the workstation already has a row for this file name.
            ArmFileVersion armFileVersion = manager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
            {
                return;
            }

            try
            {
                // A non-numeric version makes int.Parse throw, and the error is re-raised under a
                // key that ends with the file name.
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
                var session = SessionManager.GetSession();
                SessionManager.BeginTransaction();

                // Loads and deletes all Wmicod rows. The Flush writes those deletes before the
                // commit.
                session.Delete("FROM Wmicod wmi");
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
    }
}
