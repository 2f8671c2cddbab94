namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Тип контрагента (Contragent.Type): 0 — отправитель, 1 — получатель.
    /// </summary>
    public static class ContragentType
    {
        public const uint Sender = 0;
        public const uint Recipient = 1;
    }
}
