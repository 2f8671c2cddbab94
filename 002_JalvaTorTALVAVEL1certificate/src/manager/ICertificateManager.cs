using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.model;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер сертификатов
    /// </summary>
	public interface ICertificateManager : IModelManager<Certificate>
    {
        #region Синхронизация

        /// <summary>
        /// Возвращает список неотправленных сертификатов порциями не больше DataSettings.SYNC_PART_LIMIT за раз
        /// </summary>
        /// <returns></returns>
        IList<Certificate> GetListForPost(Arm arm);

        /// <summary>
        /// Возвращает список сертификатов по ДАТЕ создания 
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="certLastDate"></param>
        /// <returns></returns>
        IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate);

        /// <summary>
        /// Возвращает список готовых к отправлению сертификатов порциями не больше DataSettings.UPLOADING_IN_FILE_PART_LIMIT за раз
        /// </summary>
        /// <returns></returns>
        IList<Certificate> GetListForUploadInFile(Arm arm);

        #endregion

        /// <summary>
        /// Возвращает сертификат с данным номером, если сертификата с и таким номером нету - null
        /// </summary>
        /// <param name="blankNr"></param>
        /// <returns></returns>
        Certificate GetByBlankNr(Arm arm, int blankNr);

        /// <summary>
        /// Очищает хранилище от сертификатов
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="cleanDate">Полностью удаляет выгруженные сертификаты с датой создания меньше даты "очистки"</param>
        void DeleteCertificates(Arm arm, DateTime cleanDate);

        /// <summary>
        /// Возвращает список сертификатов по id-шникам 
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        IList<Certificate> GetListByIdList(IList<int> list);

        /// <summary>
        /// Возвращает список сертификатов найденных по выражениям и конкретным наименованиям номенклатуры. 
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="expressions"></param>
        /// <param name="sorts"></param>
        /// <param name="goodsList">Список наименований номенклатуры</param>
        /// <param name="goodsCriteria"></param>
        /// <param name="orCondition">Способ группировки: false - И, true - ИЛИ</param>
        /// <returns></returns>
        Scroller<Certificate> GetListByGoods(Scroller<Certificate> scroller,
            ICollection<Expression> expressions, ICollection<SortField> sorts,
            IList goodsList, string goodsCriteria, bool orCondition);

        /// <summary>
        /// Выдача сертификата
        /// </summary>
        /// <param name="certificate"></param>
        /// <param name="expert">Эксперт/регистратор выдающий сертификат</param>
        Certificate DoIssue(Certificate certificate, string expert);

        /// <summary>
        /// Аннулирование сертификата
        /// </summary>
        /// <param name="certificate"></param>
        /// <param name="expert">Эксперт/регистратор аннулирующий сертификат</param>
        Certificate DoCancel(Certificate certificate, string expert);
        
        /// <summary>
        /// Испорчивание сертификата
        /// </summary>
        /// <param name="certificate"></param>
        /// <param name="expert">Эксперт/регистратор испорчивающий сертификат</param>
        Certificate DoCorrupt(Certificate certificate, string expert);

        /// <summary>
        /// Открывает форму со всеми полями сертификата в режиме дубликата для дальнейшего клонирования
        /// </summary>
        /// <param name="id"></param>
        Certificate GetDuplicateCertificate(int id);

        /// <summary>
        /// Looks up by reference number alone, without an arm.
        /// </summary>
        Certificate GetCertificateByRefNo(string refNo);

        /// <summary>
        /// Создает дубликат сертификата
        /// </summary>
        /// <param name="Certificate"></param>
        /// <returns></returns>
        Certificate CreateDuplicateCertificate(Certificate Certificate);

        /// <summary>
        /// Удаляет сертификат
        /// </summary>
        /// <param name="certificate"></param>
        void DeleteCertificate(Certificate certificate);

        /// <summary>
        /// Метод создает номер бланка. Результат метода - означает первый свободный номер бланка
        /// </summary>
        /// <param name="arm"></param>
        /// <returns></returns>
        int GenerateBlankNr(Arm arm);

        /// <summary>
        /// Возвращает коллекцию сертификатов, которые являются связанными с данным. Те у которых НомерОригинала == Номер сертификата, либо Номер оригинала тот-же.
        /// </summary>
        /// <param name="certificate"></param>
        /// <returns></returns>
        IList<Certificate> GetRelatedCertificates(Certificate certificate);

        /// <summary>
        /// Метод принимает первый номер и последний номер серии. Генерирует номер сертификата. Результат метода - первый свободный номер серии
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="refNrStart"></param>
        /// <param name="refNrEnd"></param>
        /// <returns></returns>
        int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd);

        /// <summary>
        /// Формирует номер сертификата по правилам указанным в документе о ведомстве и АРМе
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="CountryIssued"></param>
        /// <param name="refNrStart"></param>
        /// <param name="refNrEnd"></param>
        /// <returns></returns>
        string GenerateReferenceNr(Arm arm, string CountryIssued, int refNrStart, int refNrEnd);

        /// <summary>
        /// Синхронизирует сертификат при серверных операциях с ними: создание, предвыдача, выдача и т.п.
        /// </summary>
        /// <param name="model"></param>
        Certificate UpdateSyncCertificate(Certificate model);

        /// <summary>
        /// Returns a plain count for one arm and one status.
        /// </summary>
        int GetCountCertificatesByStatus(Arm arm, CertificateStatus status);

        /// <summary>
        /// Scoped to the given arm as well as the blank number.
        /// </summary>
        Certificate GetCertificateByBlankNr(Arm arm, int blankNr);

        /// <summary>
        /// Takes the same keyed expression map as GetListForSearch, so callers can reuse one set of
        /// search criteria for both.
        /// </summary>
        CertificateStat GetCertificateStat(IDictionary<string, Expression> expressions);

        /// <summary>
        /// The isNew flag tells the check whether the certificate being saved is new or already
        /// exists; an existing one passes its id, so that it does not clash with itself.
        /// </summary>
        bool CheckUniqueBlankNo(int blankNo, bool isNew, int id = 0);

        /// <summary>
        /// Uniqueness is checked on the reference number together with belmevelNr, not on the reference
        /// number alone.
        /// </summary>
        bool CheckUniqueReferenceNo(string referenceNo, string belmevelNr, bool isNew, int id = 0);

        /// <summary>
        /// Each row is an untyped object array, so callers must know the column order to read it.
        /// </summary>
        IList<object[]> GetCertificatesStatusCount(Arm arm);

        /// <summary>
        /// Yes/no form of the unsynced check for one arm.
        /// </summary>
        bool IsExistsUnsync(Arm arm);

        /// <summary>
        /// The result is nullable, so callers must handle null separately from zero.
        /// </summary>
        Nullable<int> GetUnsyncCount(Arm arm);

        /// <summary>
        /// Returns the unsynced certificates of the arm as text in a StringBuilder.
        /// </summary>
        System.Text.StringBuilder GetUnsyncCertificatesToString(Arm arm);

        /// <summary>
        /// Same unsynced set as GetUnsyncCertificatesToString, returned as entities.
        /// </summary>
        IList<Certificate> GetUnsyncCertificates(Arm arm);

        #region Search

        /// <summary>
        /// Возвращает список сертификатов, соответствующих критериям поиска на основе view employee_certificate_search
        /// </summary>
        /// <param name="scroller">прокрутчик для постраничного вывода</param>
        /// <param name="expressions">выражения критерии условий поиска, не упорядоченные по какому либо признаку</param>
        /// <param name="sorts">поля и правила сортировки</param>
        /// <returns></returns>
        Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller,
            IDictionary<string, Expression> expressions, ICollection<SortField> sorts);

        /// <summary>
        /// Works on the given list and returns nothing, so any result shows up only in the passed
        /// certificates.
        /// </summary>
        void FillSearchCertificate(IList<Certificate> certificates);
        #endregion

        /// <summary>
        /// Выполняет некоторые проверки перед сохранением сертификата на получение
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isNew"></param>
        Certificate ValidateBeforeSave(Certificate model, bool isNew);

        /// <summary>
        /// Format-specific counterpart of ValidateBeforeSave; it also returns a Certificate, so
        /// callers should keep the returned instance.
        /// </summary>
        Certificate ValidateBeforeSaveFormat3(Certificate model, bool isNew);

        /// <summary>
        /// Выполняет некоторые проверки перед выдачей сертификата на получение
        /// </summary>
        /// <param name="certificate"></param>
        void ValidateBeforeIssue(Certificate certificate);

        /// <summary>
        /// Format 3 has a pre-issue check, while ValidateBeforeIssue covers issue.
        /// </summary>
        void ValidateBeforePreissueFormat3(Certificate certificate);

        /// <summary>
        /// Issue check for the producer variant.
        /// </summary>
        void ValidateBeforeIssueFormatForProducer(Certificate certificate);

        /// <summary>
        /// Like DoIssue and DoCancel, it returns the certificate, and the expert string names who
        /// did the action.
        /// </summary>
        Certificate DoPreissue(Certificate certificate, string expert);

        /// <summary>
        /// Выполняет некоторые проверки перед сохранением сертификата на получение
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isNew"></param>
        Certificate ValidateBeforeSaveFormat4(Certificate model, bool isNew);

        /// <summary>
        /// Выполняет некоторые проверки перед выдачей сертификата на получение
        /// </summary>
        /// <param name="certificate"></param>
        void ValidateBeforePreissueFormat4(Certificate certificate);

        /// <summary>
        /// Returns nothing, so a failed check can only surface as an exception.
        /// </summary>
        void ValidateDuplicate(Certificate model, bool isNew);

        /// <summary>
        /// Takes status as an int, while the other members use the CertificateStatus enum.
        /// </summary>
        Certificate GetCertificateForChanges(Arm arm, int blankNr, string refNr, int status);

        /// <summary>
        /// Save check for format 9. It returns the certificate, like the format 3 and format 4
        /// checks.
        /// </summary>
        Certificate ValidateBeforeSaveFormat9(Certificate model, bool isNew);

        /// <summary>
        /// Pre-issue check for format 9.
        /// </summary>
        void ValidateBeforePreissueFormat9(Certificate certificate);

        /// <summary>
        /// Save check for format 13. It returns the certificate.
        /// </summary>
        Certificate ValidateBeforeSaveFormat13(Certificate model, bool isNew);

        /// <summary>
        /// Pre-issue check for format 13.
        /// </summary>
        void ValidateBeforePreissueFormat13(Certificate certificate);

        /// <summary>
        /// Format 14 has a pre-issue check but no save check among these members.
        /// </summary>
        void ValidateBeforePreissueFormat14(Certificate certificate);
    }
}
