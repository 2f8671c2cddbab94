using System.Collections;
using System.Collections.Generic;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Статистика выданных сертификатов за период: строки [статус, количество] и итог.
    /// </summary>
    public class CertificateStat
    {
        public string BelmevelInfo { get; set; }

        public string Arm { get; set; }

        public string DateFrom { get; set; }

        public string DateTo { get; set; }

        public IList<string> LstExporters { get; set; }

        public IList<string> LstGoods { get; set; }

        public IList StatList { get; set; }
    }
}
