/*
 * Runs the TALVAVEL1 side of the sync exchange on top of `AbstractSynchronizationManager`. It
 * supplies the certificate package to post, and interprets the save response per blank number. It
 * applies server-side certificate deletions and field changes, and parses the sim-project reply.
 * It also stores downloaded archive and program-update streams on disk. `DoSyncCertificate` and
 * `CheckVersion` each start with the hello step, then try the configurations listed in
 * `helloResponse.cdbCfg` in order. A `WebException` moves on to the next configuration, and only a
 * failure on the last one becomes a connection error. `CheckVersion` also refreshes the combined
 * code reference once per workstation, and reports a newer program version by throwing
 * `AppSyncNewVersion`.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using log4net;
using JalvaTor.Framework.exception;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.util.enumeration;
using Ionic.Zip;
using JalvaTor.Framework.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.util.attribute;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using System.Linq;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// Synchronizes TALVAVEL1 certificates with the central server: posts local certificates, applies
    /// server-side changes and deletions, checks for program and reference updates, and saves the
    /// encrypted sync archive.
    /// </summary>
    public class SynchronizationManager : AbstractSynchronizationManager
    {
        /// <summary>
        /// This name is passed to the base constructor and to `GetSecurityCertificate`, which picks
        /// the client certificate used for the requests.
        /// </summary>
        protected static string _certificateSecurityName = "TALVAVEL1";

        public SynchronizationManager(Arm arm) :
            base(arm, _certificateSecurityName, CertificateType.TALVAVEL1) { }

        /// <summary>
        /// Holds the last parsed sim-project reply. It is reset to null at the start of each reply,
        /// so a failed parse leaves it null.
        /// </summary>
        public Certificate simProject;

        /// <summary>
        /// Reads the reply body as UTF-8 text and checks the stages in order. An empty body is an
        /// error. Next the base error handler is asked whether the reply is an error message, and
        /// if so that message is raised as `info_sim_response_error`. Last, the XML is parsed
        /// against "simProject.xsd". Each stage raises an `AppSyncException` with its own key.
        /// </summary>
        protected override void OnAfterSimProjectStepExecute(object sender, ContentEventArgs e)
        {
            StreamReader reader;
            string xml;
            simProject = null;

            try
            {
                reader = new System.IO.StreamReader(e.Content, Encoding.UTF8);
                xml = reader.ReadToEnd();

                if (string.IsNullOrEmpty(xml))
                {
                    // Passed on as it is by the catch below; other failures become the generic
                    // system error.
                    throw new AppSyncException("error_sync_##_simprojectresponseisempty");
                }

            }
            catch (AppSyncException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }

            // Check for error jurnal
            try
            {
                ErrorMsgSim simErrorMessage = base.ErrorSimHandler(xml);
                if (simErrorMessage != null)
                {
                    throw new AppSyncException("info_sim_response_error", simErrorMessage);
                }
            }
            catch (AppSyncException appException)
            {
                throw appException;
            }

            // Parsing xml
            try
            {
                simProject = XmlParser.ParseSimProject(xml, "simProject.xsd");
                if (simProject == null)
                {
                    throw new AppSyncException("error_sync_##_simprojectresponseisempty");
                }
            }
            catch (AppParseException appException)
            {
                throw new AppSyncException("error_sync_##_simprojectresponseparsing", appException);
            }
            catch (AppException appException)
            {
                throw new AppSyncException(appException.Message, appException);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }

        }

        /// <summary>
        /// First deletes the workstation's certificates from the start of the day of
        /// `changes.date`. Then it looks up every changed certificate by its old blank number,
        /// reference number and status. If even one lookup fails, all unmatched changes are
        /// reported together and no certificate is updated.
        /// </summary>
        protected override void MakeCertificateChanges(CertificateChanges changes)
        {
            ICertificateManager certificateManager = new CertificateManager();

            // Удаление документов
            try
            {
                // `BeginOfDay` moves the date back to the start of its day, so certificates from
                // earlier in that same day are covered as well.
                certificateManager.DeleteCertificates(_currentArm, DateUtil.BeginOfDay(changes.date));
            }
            catch (AppException appException)
            {
                throw appException;
            }
            catch (Exception ex)
            {
                throw new AppException("error_sync_##_deletecertificates", ex);
            }

            // Сохранение изменений в документах
            try
            {
                IDictionary<int, Certificate> certificatesByChanges = new Dictionary<int, Certificate>();

                IList<CertificateChange> updateErrorCertificates = new List<CertificateChange>();
                Certificate foundCertificate = null;
                foreach (CertificateChange certificateChange in changes.certificateList)
                {
                    foundCertificate = certificateManager.GetCertificateForChanges(
                        _currentArm,
                        certificateChange.oldBlankNo,
                        certificateChange.oldReferenceNo,
                        certificateChange.oldStatus);
                    if (foundCertificate == null)
                    {
                        updateErrorCertificates.Add(certificateChange);
                    }
                    // The dictionary is keyed by change id. A repeated id makes `Add` throw, and
                    // that exception is wrapped as "error_sync_##_cantupdatecert".
                    certificatesByChanges.Add(certificateChange.id, foundCertificate);
                }

                if (updateErrorCertificates.Count != 0)
                {
                    throw new AppSyncCertificateChangeException("error_sync_##_cantupdatecert_certificate_null",
                        updateErrorCertificates);
                }
                // This stage is reached only when every change found its certificate. The new
                // blank number, reference number and status are copied onto each certificate
                // before it is saved.
                foreach (KeyValuePair<int, Certificate> certificateByChange in certificatesByChanges)
                {
                    // `Single` finds the change that belongs to this dictionary key. The keys are
                    // unique at this point, so exactly one change matches.
                    CertificateChange certChange = changes.certificateList.Single(p => p.id == certificateByChange.Key);
                    certificateByChange.Value.BlankNo = certChange.newBlankNo;
                    certificateByChange.Value.ReferenceNo = certChange.newReferenceNo;
                    certificateByChange.Value.Status = certChange.newStatus;

                    certificateManager.UpdateSyncCertificate(certificateByChange.Value);
                }

                SaveNewArmSyncInfo(certificateChanges);
                return;
            }
            catch (AppException appException)
            {
                throw appException;
            }
            catch (Exception ex)
            {
                throw new AppException("error_sync_##_cantupdatecert", ex);
            }

            
        }

        /// <summary>
        /// Builds the package from the certificates `GetListForPost` returns. A null or empty
        /// result is swapped for an empty list, so a package is still built when there is nothing
        /// to post.
        /// </summary>
        protected override string GetCertBody(Arm arm)
        {
            ICertificateManager certificateManager = new CertificateManager();
            IList<Certificate> certificates = certificateManager.GetListForPost(arm);
            
            if (certificates == null || certificates.Count == 0)
            {
                certificates = new List<Certificate>();
            }

            return XmlBuilder.BuildCertificatePackage(arm, certificates);
        }

        /// <summary>
        /// A top-level status above 1 rejects the whole response with the server's own status text.
        /// Otherwise only entries with a status of 0 or 1 are handled: each one's certificate is
        /// found by blank number and saved with `UpdateSyncCertificate`.
        /// </summary>
        protected override void MakeSyncPostedCertificate(SaveCertificate saveCertificate)
        {
            if (saveCertificate.status > 1u)
            {
                throw new AppSyncException(saveCertificate.statusText);
            }

            ICertificateManager certificateManager = new CertificateManager();
            Certificate posted;

            foreach (CertificateError certificateError in saveCertificate.errorList)
            {
                if (certificateError.status <= 1u)
                {
                    // `blankNr` arrives as a string and is parsed as an int, so a non-numeric
                    // value throws here.
                    posted = certificateManager.GetByBlankNr(_currentArm, int.Parse(certificateError.blankNr));
                    if (posted == null)
                    {
                        throw new AppSyncException("error_sync_cantfind_certificate");
                    }

                    certificateManager.UpdateSyncCertificate(posted);
                }
            }
        }

        /// <summary>
        /// Accepts the server certificate only when .NET reports no SSL policy errors at all.
        /// </summary>
        private static bool ValidateServerCertificate(object sender,
                      X509Certificate certificate,
                      X509Chain chain,
                      SslPolicyErrors sslPolicyErrors)
        {

            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Posts the given certificates and times each step in the log. The hello step must succeed
        /// first, because its `cdbCfg` list drives the retry loop. For example, with three
        /// configurations where the first two raise `WebException`, the third is tried and the loop
        /// breaks once it succeeds. If all three fail, the third failure is thrown as a connection
        /// error. An empty `cdbCfg` list means no save is attempted.
        /// </summary>
        public void DoSyncCertificate(IList<Certificate> certificates)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();


            X509Certificate2 securityCertificate = GetSecurityCertificate(_certificateSecurityName);

            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);


            // These `ServicePointManager` settings apply to the whole process, not just to this
            // request. They turn off Expect: 100-continue and Nagle, and limit each host to one
            // connection.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1;
            ServicePointManager.UseNagleAlgorithm = false;

            // The handler is added to the process-wide validation callback. Revocation-list
            // checking is switched off.
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
            ServicePointManager.CheckCertificateRevocationList = false;


            try
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                HelloStepHandler(urlConstructor, securityCertificate);
                stopWatch.Stop();
                log.Info(string.Format("Hello request: {0}", stopWatch.Elapsed));
            }
            catch (WebException webException)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", webException);
            }

            int currentTry = 0;
            foreach (ProtoCfgInfo protoCfgInfo in helloResponse.cdbCfg)
            {
                try
                {
                    currentTry++;
                    // Points the URL builder at the current configuration before the package is
                    // built and sent.
                    urlConstructor.Update(protoCfgInfo);




                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    String xmlBody = XmlBuilder.BuildCertificatePackage(_currentArm, certificates);
                    stopWatch.Stop();
                    log.Info(string.Format("certBuild: {0}", stopWatch.Elapsed));

                    SaveStep saveStep = new SaveStep(_currentArm, securityCertificate);
                    // The response handler is attached before `Execute`, so `saveCertificate` is
                    // available to `MakeSyncPostedCertificate` right afterwards.
                    saveStep.AfterStepExecute += OnAfterSaveStepExecute;

                    stopWatch = new Stopwatch();
                    stopWatch.Start();
                    saveStep.Execute(urlConstructor, xmlBody, 30000);
                    stopWatch.Stop();
                    log.Info(string.Format("Save request: {0}", stopWatch.Elapsed));

                    MakeSyncPostedCertificate(saveCertificate);

                    break;

                }
                catch (WebException webException)
                {
                    // Only a `WebException` on the last configuration is rethrown. Earlier ones
                    // fall through to the next configuration, and other exception types leave the
                    // loop at once.
                    if (currentTry == helloResponse.cdbCfg.Count)
                    {
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", webException);
                    }
                }
            }

            sw.Stop();
            log.Info(string.Format("DoSyncCertificate total: {0}", sw.Elapsed));
        }

        /// <summary>
        /// Runs the hello step, then asks each configuration in turn for version information,
        /// retrying on `WebException` as in `DoSyncCertificate`. If no newer program version exists
        /// it returns normally; if one does it throws `AppSyncNewVersion`. Any other exception,
        /// including the connection error raised after the last configuration, is wrapped as
        /// "check_version_falied".
        /// </summary>
        public void CheckVersion()
        {
            try
            {
                X509Certificate2 securityCertificate = GetSecurityCertificate(_certificateSecurityName);

                UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

                HelloStepHandler(urlConstructor, securityCertificate);

                int currentTry = 0;
                foreach (ProtoCfgInfo protoCfgInfo in helloResponse.cdbCfg)
                {
                    try
                    {
                        currentTry++;
                        urlConstructor.Update(protoCfgInfo);
                        VersionStepHandler(urlConstructor, securityCertificate);

                        FileVersion armFileVersion = versionResponse.GetArmFileVersion();

                        // The code reference download runs only while this workstation setting is
                        // false. Once it finishes, the setting is set to true, so later calls skip
                        // this block.
                        if (!_currentArm.ArmSettings.GetBool("IsOkcodReferenceUpdated"))
                        {
                            FileVersion okcodXsdFileVersion = versionResponse.GetFileVersion("okcod.xsd");

                            if (okcodXsdFileVersion != null)
                            {
                                urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo, okcodXsdFileVersion.url);
                                XsdFileStepHandler(urlConstructor, securityCertificate, okcodXsdFileVersion);
                            }

                            FileVersion okCodFileVersion = versionResponse.GetFileVersion("ok.cod");
                            FileVersion ok2CodFileVersion = versionResponse.GetFileVersion("ok2.cod");

                            if (okCodFileVersion != null)
                            {
                                // When the workstation has no version record for the file yet, one
                                // is created with version 0 and added to the workstation's
                                // collection. That record is what `GetReferenceUpdater` reads when
                                // the file is applied.
                                if (ArmFileVersionManager.Instance.GetArmFileVersion(_currentArm, "ok.cod") == null)
                                {
                                    ArmFileVersion armFileVersionModel = new ArmFileVersion();
                                    armFileVersionModel.Arm = _currentArm;
                                    string[] clazzParts = "ok.cod".Split('.');
                                    if (clazzParts.Length != 2)
                                    {
                                        continue;
                                    }

                                    // The class name is the part before the dot with its first
                                    // letter capitalised, followed by the part after it. "ok.cod"
                                    // splits into "ok" and "cod", which gives "Okcod"; "ok2.cod"
                                    // gives "Ok2cod".
                                    armFileVersionModel.Clazz = char.ToUpper(clazzParts[0][0]) + clazzParts[0].Substring(1) + clazzParts[1];
                                    armFileVersionModel.FileName = "ok.cod";
                                    armFileVersionModel.Version = 0;
                                    armFileVersionModel = ArmFileVersionManager.Instance.createModel(armFileVersionModel);
                                    _currentArm.ArmFileVersion.Add(armFileVersionModel);
                                }

                                // Builds a new URL constructor for the file's own url. That
                                // replaces the local variable, and `Update` is later called on
                                // this replacement if the loop goes on to another configuration.
                                urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo, okCodFileVersion.url);
                                ReferenceFileStepHandler(urlConstructor, securityCertificate, okCodFileVersion);
                            }

                            if (ok2CodFileVersion != null)
                            {
                                if (ArmFileVersionManager.Instance.GetArmFileVersion(_currentArm, "ok2.cod") == null)
                                {
                                    ArmFileVersion armFileVersionModel = new ArmFileVersion();
                                    armFileVersionModel.Arm = _currentArm;
                                    string[] clazzParts = "ok2.cod".Split('.');
                                    if (clazzParts.Length != 2)
                                    {
                                        continue;
                                    }
                                    armFileVersionModel.Clazz = char.ToUpper(clazzParts[0][0]) + clazzParts[0].Substring(1) + clazzParts[1];
                                    armFileVersionModel.FileName = "ok2.cod";
                                    armFileVersionModel.Version = 0;
                                    armFileVersionModel = ArmFileVersionManager.Instance.createModel(armFileVersionModel);
                                    _currentArm.ArmFileVersion.Add(armFileVersionModel);
                                }

                                urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo, ok2CodFileVersion.url);
                                ReferenceFileStepHandler(urlConstructor, securityCertificate, ok2CodFileVersion);
                            }

                            // Rebuilds COD_OK_TOTAL from the two source tables after both files
                            // have been handled. The workstation settings are then saved, and the
                            // global current workstation is set again so it carries the updated
                            // flag.
                            OkcodTotalManager.Instance.UpdateReference();

                            _currentArm.ArmSettings.SetBool("IsOkcodReferenceUpdated", true);
                            ArmManager.Instance.SaveArmSettings(_currentArm);
                            JalvaTor.Framework.service.GlobalContextService.SetCurrentArm(_currentArm);

                        }

                        // The reference refresh above has already been saved before this
                        // comparison, so it stays in place even when a newer version is then
                        // reported.
                        bool isNewVersionExist = CheckVersion4Update(_currentArm.Version, armFileVersion.version);

                        if (!isNewVersionExist)
                        {
                            return;
                        }

                        // This exception carries the newer version number. The outer catch passes
                        // it to the caller unchanged rather than wrapping it.
                        throw new AppSyncNewVersion("new_verion_avaliable", armFileVersion.version);
                    }
                    catch (WebException webException)
                    {
                        if (currentTry == helloResponse.cdbCfg.Count)
                        {
                            throw new AppSyncConnectionException("error_sync_##_connectionerror", webException);
                        }
                    }
                }

            }
            catch (AppSyncNewVersion appSyncNewVersion)
            {
                throw appSyncNewVersion;
            }
            catch (Exception ex)
            {
                throw new AppException("check_version_falied", ex);
            }


        }

        protected override void OnAfterRestoreStepExecute(object sender, ContentEventArgs e)
        {
            SaveSyncZipFile(e.Content);
        }

        /// <summary>
        /// Copies the whole stream into memory in 4096-byte chunks, encrypts it with the
        /// workstation's `armKey`, and writes it to `syncZipFilePath`. `FileMode.Create` overwrites
        /// any earlier archive. Only errors while opening or writing the file are wrapped as
        /// "error_sync_##_cantsaveinfile". The input stream is closed in `finally`, whether or not
        /// the write succeeds.
        /// </summary>
        private void SaveSyncZipFile(Stream stream)
        {
            byte[] data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int bytesRead;
                byte[] buffer = new byte[4096];
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                }

                data = memoryStream.ToArray();
            }

            byte[] encrDataBytes = AESDecryptor.Encrypt(data, _currentArm.ArmIcod.IcodInfo.armKey);

            FileStream fileStream = null;
            BinaryWriter binaryWriter = null;
            try
            {
                fileStream = new FileStream(syncZipFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);
                binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Write(encrDataBytes);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_##_cantsaveinfile", ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                }
                stream.Close();
            }
        }

        /// <summary>
        /// Finds the class that applies a downloaded reference file. It takes the workstation's
        /// version record for the file name, looks up the model type named by its `Clazz` in this
        /// assembly, and returns the `manager` type from that model's `ManagerClassAttribute`. A
        /// missing record, type or attribute each yields null.
        /// </summary>
        protected override Type GetReferenceUpdater(FileVersion fileVersion)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;

            ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(_currentArm, fileVersion.name);
            if (armFileVersion == null)
            {
                return null;
            }

            // For "ok.cod" the record's `Clazz` is "Okcod", so the type looked up is
            // "JalvaTor.TALVAVEL1_certificate.models.Okcod".
            Type type = assembly.GetType("JalvaTor.TALVAVEL1_certificate.models." + armFileVersion.Clazz);
            if (type == null)
            {
                return null;
            }
            object[] classAttributes = type.GetCustomAttributes(typeof(ManagerClassAttribute), false);
            if (classAttributes.Length == 0)
            {
                return null;
            }
            ManagerClassAttribute managerClass = (ManagerClassAttribute)classAttributes[0];
            if (managerClass == null)
            {
                return null;
            }
            return managerClass.manager;
        }

        /// <summary>
        /// Loads the certificates for the given ids and posts them through the list overload.
        /// </summary>
        public void DoSyncCertificate(IList<int> ids)
        {
            IList<Certificate> certificates = CertificateManager.Instance.GetListByIdList(ids);

            DoSyncCertificate(certificates);
            
        }

        protected override string GetArmTypeStr()
        {
            return "talvavel1";
        }

        /// <summary>
        /// Buffers the whole program-update stream and writes it unencrypted into the user's temp
        /// folder. It also stores that path in `programUpdateFilePath`. Write errors are wrapped as
        /// "error_sync_##_cantsaveprogramfile", and the content stream is closed in every case.
        /// </summary>
        protected override void OnAfterProgramFileStepExecute(object sender, JalvaTor.Framework.events.InternetSyncEventArgs.ProgramUpdateFileRecieveEventArgs e)
        {
            byte[] data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int bytesRead;
                byte[] buffer = new byte[4096];
                while ((bytesRead = e.Content.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                }

                data = memoryStream.ToArray();
            }

            FileStream fileStream = null;
            BinaryWriter binaryWriter = null;
            try
            {
                // `Path.GetFileName` drops any directory part of the received name, so the file is
                // always written directly inside the temp folder. An existing file with that name
                // is overwritten.
                programUpdateFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(e.FileName));
                fileStream = new FileStream(programUpdateFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);
                binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Write(data);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_##_cantsaveprogramfile", ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                }
                e.Content.Close();
            }
        }

        protected override string GetVersionSuffix()
        {
            return "version";
        }

    }
}
