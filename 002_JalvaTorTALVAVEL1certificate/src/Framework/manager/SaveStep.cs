using System;
using System.Security.Cryptography.X509Certificates;
using JalvaTor.Framework.model;
using static JalvaTor.Framework.events.InternetSyncEventArgs;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Шаг save: пакет сертификатов уходит на сервер (POST), ответ передаётся в AfterStepExecute.
	/// </summary>
	public class SaveStep
	{
		private readonly X509Certificate2 securityCertificate;

		public SaveStep(Arm arm, X509Certificate2 securityCertificate)
		{
			this.securityCertificate = securityCertificate;
		}

		public event EventHandler<ContentEventArgs> AfterStepExecute;

		/// <summary>Отправляет body; ошибка соединения или HTTP - WebException.</summary>
		public void Execute(UrlConstructor urlConstructor, string body, int timeout)
		{
			ContentEventArgs e = new ContentEventArgs(AbstractSynchronizationManager.SendRequest(urlConstructor.GetUrl("save"), securityCertificate, body, timeout));
			if (AfterStepExecute != null)
			{
				AfterStepExecute(this, e);
			}
		}
	}
}
