/*
 * Keeps the Okeicod reference table in the database and replaces its contents from a synchronized
 * XML file. UpdateReference reads the received stream and parses it against the okeicod schema. It
 * then deletes all stored rows through ClearReference, inserts each parsed record and records the
 * file's version for the arm. ClearReference commits its delete in its own transaction, so the
 * delete is complete before the first insert. FindByCode and FindByLocaleSymbol look up single
 * rows through the inherited getList query.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.Framework.events;
using static JalvaTor.Framework.util.xml.PojoClasses;
using System.IO;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using JalvaTor.Framework.model;

namespace JalvaTor.TALVAVEL1_certificate.manager
{	
    public class OkeicodManager : OrmModelManager<Okeicod>, IOkeicodManager
    {
        public static OkeicodManager Instance
        {
            get
            {
                // The nested class's static constructor runs on first access here, so the shared
                // instance is created lazily and only once.
                return OkeicodManager.Nested.OkeicodManager;
            }
        }

        public override Type getModelClass()
        {
            return typeof(Okeicod);
        }

        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            StreamReader sr = new StreamReader(e.Content, System.Text.Encoding.UTF8);
            string content = sr.ReadToEnd();
            // An empty file leaves both the stored rows and the recorded version untouched.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            try
            {
                IList<Okeicod> list = XmlParser.ParseOkeicod(content, "okeicod.xsd");
                // A file with no records also returns before anything is deleted, so an empty
                // parse result never empties the table here.
                if (list == null || list.Count == 0)
                    return;
                ClearReference();
                // A row that fails to insert ends the update with an error, and the version is
                // not recorded, so the next synchronization loads the file again.
                foreach (Okeicod item in list)
                {
                    createModel(item);
                }
                SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException ex)
            {
                throw ex;
            }
            catch (AppException ex)
            {
                throw ex;                
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_okeicod", ex);
            }
        }

        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager manager = ArmFileVersionManager.Instance;
            JalvaTor.Framework.model.ArmFileVersion modelFileVersion = manager.GetArmFileVersion(arm, fileVersion.name);
            // If no version record exists for this arm and file name, nothing is saved and no
            // error is raised.
            if (modelFileVersion == null)
                return;
            try
            {
                // A version string that is not an integer makes int.Parse throw, and the general
                // catch wraps that error. For a file named a, the key is
                // error_save_fileversion_reference_a.
                modelFileVersion.Version = int.Parse(fileVersion.version);
               manager.updateModel(modelFileVersion);
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                // The HQL query matches every Okeicod row, so the whole table is deleted; the
                // flush sends the deletes before the commit.
                session.Delete("FROM Okeicod okeicod");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new AppException("system_error", ex);
            }
        }

        public Okeicod FindByCode(string code)
        {
            ICollection<Expression> parameters = new List<Expression>();
            parameters.Add(new Expression(Condition.EQUAL, "Code", false, false, null, code));
            // Returns the first matching row, or null when none match; if several rows match,
            // which one comes first depends on getList.
            IList<Okeicod> units = getList(null, parameters, null).RetList;
            if (units != null && units.Count > 0)
                return units[0];
            return null;
        }

        public Okeicod FindByLocaleSymbol(string symbol)
        {
            ICollection<Expression> parameters = new List<Expression>();
            // This lookup filters on the LocalSymbol property and differs from FindByCode in the
            // fourth Expression argument.
            parameters.Add(new Expression(Condition.EQUAL, "LocalSymbol", false, true, null, symbol));
            IList<Okeicod> units = getList(null, parameters, null).RetList;
            if (units != null && units.Count > 0)
                return units[0];
            return null;
        }

        private class Nested
        {
            internal static readonly OkeicodManager OkeicodManager;

            static Nested()
            {
                OkeicodManager = new OkeicodManager();
            }
        }
    }
}
