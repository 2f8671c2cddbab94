using System.Globalization;
using System.Resources;

using JalvaTor.Framework.service;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Глобальные строки приложения (сообщения, заголовки, названия статусов) из GlobalResourceManager.resx.
    /// Неизвестный ключ возвращается как есть, поэтому вместо ключа можно передавать готовый текст.
    /// </summary>
    public class GlobalResourceManager : IGlobalResourceManager
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(GlobalResourceManager));

        private readonly CultureInfo culture;

        public GlobalResourceManager(CultureInfo culture)
        {
            this.culture = culture;
        }

        public string GetString(string key)
        {
            string value = key == null ? null : resourceManager.GetString(key, culture);
            return value ?? key;
        }
    }
}
