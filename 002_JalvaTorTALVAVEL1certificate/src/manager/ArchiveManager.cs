using System;
using System.Configuration;
using System.IO;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Ionic.Zip;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// Архив базы данных: zip-файл <тип программы>_<палата:000>_<АРМ:00>.zip с файлом базы DBGZCT1.FDB в корне.
    /// </summary>
    public class ArchiveManager
    {
        private const string DatabaseFileName = "DBGZCT1.FDB";
        private const string Alias = "TALVAVEL1db";
        private const string LinuxAliasesConf = "/etc/firebird/3.0/databases.conf";

        private static readonly ArchiveManager instance = new ArchiveManager();

        public static ArchiveManager Instance { get { return instance; } }

        /// <summary>
        /// Архивирует базу текущего АРМа в папку archivePath (она должна существовать).
        /// </summary>
        public void CreateArchive(string archivePath, CertificateType appType)
        {
            if (!Directory.Exists(archivePath))
            {
                throw new AppException("error_archivedir_notfound");
            }
            string databasePath = GetDatabasePath();
            Arm arm = GlobalContextService.GetCurrentArm();
            string archiveFileName = appType.ToString() + "_" + arm.Belmevel.Idx.ToString("000") + "_" + arm.Idx.ToString("00") + ".zip";
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddFile(databasePath, "").FileName = DatabaseFileName;
                    zip.Save(Path.Combine(archivePath, archiveFileName));
                }
            }
            catch (Exception ex)
            {
                throw new AppException("error_create_archive", ex);
            }
        }

        /// <summary>
        /// Записывает базу из архива на место текущей. Сессия закрывается и соединения пула рвутся заранее, чтобы
        /// сервер закрыл файл; файл переписывается на месте, и его владелец (пользователь сервера) не меняется.
        /// </summary>
        public void RestoreFromArchive(string zipPath)
        {
            string databasePath = GetDatabasePath();
            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                ZipEntry entry = zip[DatabaseFileName];
                if (null == entry)
                {
                    throw new AppException("error_restore_archive");
                }
                NHibernateSessionManager.Instance.CloseSessionFactory();
                FbConnection.ClearAllPools();
                using (FileStream database = new FileStream(databasePath, FileMode.Truncate, FileAccess.Write))
                {
                    entry.Extract(database);
                }
            }
        }

        /// <summary>
        /// Файл базы по строке подключения: путь как есть или псевдоним TALVAVEL1db (на Linux - из databases.conf
        /// сервера, иначе - Data\DBGZCT1.FDB программы, куда его ставит Program.changeAlias).
        /// </summary>
        private string GetDatabasePath()
        {
            string database = new FbConnectionStringBuilder(ConfigurationManager.ConnectionStrings[Alias].ConnectionString).Database;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", DatabaseFileName);
            if (Path.IsPathRooted(database))
            {
                path = database;
            }
            else if (File.Exists(LinuxAliasesConf))
            {
                path = File.ReadAllLines(LinuxAliasesConf)
                    .Select(line => line.Split('='))
                    .Where(parts => parts.Length == 2 && parts[0].Trim() == database)
                    .Select(parts => parts[1].Trim())
                    .LastOrDefault();
            }
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new AppException("error_alias_path_notfound");
            }
            return path;
        }
    }
}
