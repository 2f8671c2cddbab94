/*
 * Defines serializable data types exchanged between workstations: a certificate package and an
 * ArmInfo record of one workstation's state. ArmInfo fills itself in SetArmInfo in three steps:
 * the latest sync change ID, per-status certificate counts from CertificateManager, and machine
 * details gathered through WMI queries, the program's own path and the registry. Only the machine
 * step sits in a try block whose catch ignores every exception, so a failure there leaves the
 * remaining fields unchanged, while errors in the first two steps reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using JalvaTor.Framework.util.xml;
using System.Management;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
namespace JalvaTor.TALVAVEL1_certificate.util.xml
{
    public class PojoClasses : Framework.util.xml.PojoClasses
    {
        /// <summary>
        /// Пакет сертфиикатов передаваемый между АРМами
        /// </summary>
        public class CertificatePackage
        {
            public string program;

            public string programVersion;

            public string programFullVersion;

            public int belmevelNr;

            public int armNr;

            /// <summary>
            /// Nullable, so a package may carry no creation date.
            /// </summary>
            public DateTime? dateOfCreate;

            public int lastKnownChange;

            /// <summary>
            /// Starts as an empty list, so a new package holds no certificates rather than null.
            /// </summary>
            public IList<models.Certificate> certificates = new List<models.Certificate>();
        }

        /// <summary>
        /// Serialized as an arm element, with every field written as an XML attribute.
        /// </summary>
        [XmlRoot("arm")]
        public class ArmInfo
        {
            [XmlAttribute]
            public int lastKnownChange;
            [XmlAttribute]
            public long stat7;
            [XmlAttribute]
            public long stat8;
            [XmlAttribute]
            public long stat9;
            [XmlAttribute]
            public long stat10;
            [XmlAttribute]
            public long stat11;

            [XmlAttribute]
            public string cpu;
            [XmlAttribute]
            public string memory;
            [XmlAttribute]
            public string driveCapacity;
            [XmlAttribute]
            public string freeSpace;
            [XmlAttribute]
            public string osVersion;
            [XmlAttribute]
            public string netVersion;
            [XmlAttribute]
            public string programPath;
            [XmlAttribute]
            public string defaultBrowser;

            /// <summary>
            /// Parameterless constructor for XmlSerializer; it leaves counts at 0 and strings null.
            /// </summary>
            public ArmInfo()
            {
                
            }

            public ArmInfo(Arm arm)
                :this()
            {
                SetArmInfo(arm);
            }

            /// <summary>
            /// lastKnownChange is overwritten only when a sync record exists; otherwise it keeps
            /// its previous value, which is 0 on a new instance.
            /// </summary>
            public void SetArmInfo(Arm arm)
            {
                ICertificateManager statusManager = new CertificateManager();
                IArmSyncInfoManager syncInfoManager = new ArmSyncInfoManager();
                ArmSyncInfo syncInfo = syncInfoManager.GetLastArmSyncInfo(arm);
                if (syncInfo!=null)
                {
                    lastKnownChange=syncInfo.LastChangeId;
                }

                // Null rows are skipped, and each status field is assigned rather than added to,
                // so a repeated status keeps the last count.
                IList<Object[]> counts = statusManager.GetCertificatesStatusCount(arm);
                foreach (Object[] count in counts)
                {
                    if (count!=null)
                    {
                        // Each row is [status, count]: the status is unboxed as int and the count
                        // (BIGINT in Firebird 3) as long. Statuses other than 7 to 11 are ignored and their
                        // fields stay 0.
                        switch ((int)count[0])
                        {
                            case (int)CertificateStatus.ACTIVE:
                                stat7 = (long)count[1];
                                break;
                            case (int)CertificateStatus.EXPIRED_CORRECTED:
                                stat8 = (long)count[1];
                                break;
                            case (int)CertificateStatus.CANCELED:
                                stat9 = (long)count[1];
                                break;
                            case (int)CertificateStatus.DUPLICATE:
                                stat10 = (long)count[1];
                                break;
                            case (int)CertificateStatus.EXPIRED:
                                stat11 = (long)count[1];
                                break;
                        }
                    }
                }

                try
                {
                    WqlObjectQuery processorQuery = new WqlObjectQuery("Select * from Win32_Processor");
                    ManagementObjectSearcher processorSearcher = new ManagementObjectSearcher(processorQuery);
                    int cpuCount = 0;
                    foreach (ManagementObject queryObj in processorSearcher.Get())
                    {
                        // cpu starts null, which concatenation treats as empty; names are joined
                        // with spaces, then trimmed and cut to 128 characters. If no processors
                        // are returned, cpu stays null and Trim throws into the catch.
                        cpu += (queryObj["Name"] + " ");
                        cpuCount++;
                    }
                    cpu = cpu.Trim();
                    if (cpu.Length > 128)
                    {
                        cpu = cpu.Substring(0, 128);
                    }

                    WqlObjectQuery osQuery = new WqlObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    ManagementObjectSearcher osSearcher = new ManagementObjectSearcher(osQuery);
                    foreach (ManagementObject queryObj in osSearcher.Get())
                    {
                        // FreePhysicalMemory is reported in kilobytes, so dividing by 1024 gives
                        // megabytes: 8388608 gives "8192". The number is appended as text to the
                        // memory string.
                        memory += (ulong)queryObj["FreePhysicalMemory"] / 1024;
                        osVersion += queryObj["Caption"] + " " + queryObj["CSDVersion"];
                    }
                    if (osVersion.Length > 256)
                    {
                        osVersion = osVersion.Trim().Substring(0, 256);
                    }

                    // CodeBase is a file URI; Path.GetDirectoryName turns it into a path with a
                    // file:\ prefix, which is then cut off, so file:\C:\App becomes C:\App.
                    string file = "file:\\";
                    string programPathString = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    programPath = programPathString.Substring(file.Length);
                    if (programPath.Length > 1024)
                    {
                        programPath = programPath.Trim().Substring(0, 1024);
                    }

                    // The two characters after the prefix are the drive, for example C:, which
                    // gives the WMI path ending in Win32_LogicalDisk.DeviceID='C:'.
                    string drive = "\\root\\cimv2:Win32_LogicalDisk.DeviceID=\'" + programPathString.Substring(programPathString.IndexOf(file) + file.Length, 2) + "'";
                    ManagementObject disk = new ManagementObject(drive);
                    // Size and FreeSpace are in bytes; dividing by 1024 * 1024 gives whole
                    // megabytes as text.
                    driveCapacity = "" + (ulong)disk["Size"] / (1024 * 1024);
                    freeSpace = "" + (ulong)disk["FreeSpace"] / (1024 * 1024);

                    // Each subkey name under NDP is appended with a trailing space, and the result
                    // is then trimmed and cut to 128 characters.
                    RegistryKey netVersionKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                    string[] netVersionNames = netVersionKey.GetSubKeyNames();
                    netVersionKey.Close();
                    foreach (string netName in netVersionNames)
                    {
                        netVersion += netName + " ";
                    }
                    netVersion = netVersion.Trim();
                    if (netVersion.Length > 128)
                    {
                        netVersion = netVersion.Substring(0, 128);
                    }

                    // Reads the default value of the http open command; if Registry.GetValue
                    // returns null, ToString throws and the catch leaves defaultBrowser unchanged.
                    defaultBrowser = Registry.GetValue("HKEY_CLASSES_ROOT\\http\\shell\\open\\command", null, null).ToString().Trim();
                    if (defaultBrowser.Length > 1024)
                    {
                        defaultBrowser = defaultBrowser.Substring(0, 1024);
                    }
                }
                catch (Exception)
                {

                }
                
            }
        }
    }
}
