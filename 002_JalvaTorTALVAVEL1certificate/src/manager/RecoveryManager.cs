/*
 * Moves certificates between the workplace database and encrypted synchronization files. DoRestore
 * parses a package, inserts its certificates as synced and records the last central change, all in
 * one transaction, and then raises RestoreFromCbdFinished. SaveSynchronizationFile builds the
 * package XML, zips it in memory and encrypts it with the workplace key.
 * DecryptSynchronizationFile undoes only the encryption. Both file directions use armKey from the
 * workplace registration data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using NHibernate;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// Файлы синхронизации (*.cod): zip с одним пакетом сертификатов (XmlBuilder), зашифрованный ключом
    /// рабочего места. Такой файл даёт сервер палаты (SynchronizationManager.DoRestore) и пишет рабочее место.
    /// </summary>
    public class RecoveryManager
    {
        private const string packageSchema = "certificatePackage.xsd";

        public event EventHandler<RestoreFromCbdFinishedEventArgs> RestoreFromCbdFinished;

        /// <summary>
        /// Сертификаты файла - в базу рабочего места как синхронизированные (они есть в центральной базе),
        /// последнее изменение центральной базы из файла - в ArmSyncInfo.
        /// </summary>
        public void DoRestore(Arm arm, string filePath)
        {
            util.xml.PojoClasses.CertificatePackage pack = XmlParser.ParseCertificatePackage(filePath, arm, packageSchema);
            // Copied into a separate list, which is what the finished event later receives.
            List<Certificate> certificates = new List<Certificate>(pack.certificates);

            NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
            ISession session = sessionManager.GetSession();
            sessionManager.BeginTransaction();
            try
            {
                foreach (Certificate certificate in certificates)
                {
                    // Marks each certificate as already present in the central database.
                    certificate.Sync = 1;
                    CertificateManager.Instance.createModelInTransactionQuiet(session, certificate);
                }
                // A package without a known change id leaves the sync history untouched.
                if (pack.lastKnownChange > 0)
                {
                    new ArmSyncInfoManager().createModelInTransactionQuiet(session,
                        new ArmSyncInfo { Arm = arm, LastChangeId = pack.lastKnownChange, SyncDate = DateTime.Now });
                }
                session.Flush();
                sessionManager.CommitTransaction();
            }
            catch (Exception)
            {
                // Any failure rolls back all inserts and rethrows, so the finished event is raised
                // only after a commit.
                sessionManager.RollbackTransaction();
                throw;
            }

            if (RestoreFromCbdFinished != null)
            {
                RestoreFromCbdFinished(this, new RestoreFromCbdFinishedEventArgs(certificates));
            }
        }

        /// <summary>Сертификаты рабочего места (кроме удалённых) - в файл &lt;палата&gt;_&lt;АРМ&gt;_&lt;дата&gt;.cod в папке folder.</summary>
        public void SaveSynchronizationFile(Arm arm, string folder)
        {
            IcodInfo icodInfo = arm.ArmIcod.IcodInfo;
            string xml = XmlBuilder.BuildCertificatePackage(arm, CertificateManager.Instance.GetListForUploadInFile(arm));
            // For example, chamber 7 and workplace 3 give a name beginning "007_03_", followed by
            // a 14-digit timestamp.
            string name = string.Format("{0:000}_{1:00}_{2:yyyyMMddHHmmss}", icodInfo.belmevelNr, icodInfo.armNr, DateTime.Now);
            using (MemoryStream zipped = new MemoryStream())
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddEntry(name + ".xml", Encoding.UTF8.GetBytes(xml));
                    zip.Save(zipped);
                }
                // The ZipFile is disposed before this point, so the stream holds the finished
                // archive. The encrypted bytes begin with the IV that Decrypt reads back.
                File.WriteAllBytes(Path.Combine(folder, name + ".cod"), AESDecryptor.Encrypt(zipped.ToArray(), icodInfo.armKey));
            }
        }

        /// <summary>Расшифрованный файл (zip) - рядом с ним, с расширением .zip.</summary>
        public void DecryptSynchronizationFile(Arm arm, string filePath)
        {
            // Replaces the extension, so x.cod becomes x.zip in the same folder; an existing file
            // of that name is overwritten.
            File.WriteAllBytes(Path.ChangeExtension(filePath, ".zip"), AESDecryptor.Decrypt(File.ReadAllBytes(filePath), arm.ArmIcod.IcodInfo.armKey));
        }
    }
}
