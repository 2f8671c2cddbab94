using System;
using System.Security.Cryptography;
using System.Text;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;

namespace JalvaTor.Framework.security
{
	/// <summary>
	/// Вход пользователя: проверка логина и пароля, установка текущего пользователя.
	/// </summary>
	public class Authenticator
	{
		private static readonly Authenticator instance = new Authenticator();

		public static Authenticator Instance { get { return instance; } }

		/// <summary>
		/// Находит пользователя по логину и сравнивает хеш пароля; при успехе делает его текущим.
		/// Пользователи общие для всех рабочих мест, arm только передаётся вызывающими.
		/// </summary>
		/// <param name="isPlainPassword">true - введённый пароль (сравнивается его хеш SHA-256),
		/// false - уже хранимый хеш пароля</param>
		/// <exception cref="AppException">error_wrong_login_password - нет такого логина или пароль неверен</exception>
		public UserProfile Authenticate(string login, string password, Arm arm, bool isPlainPassword)
		{
			UserProfile user = NHibernateSessionManager.Instance.GetSession()
				.CreateQuery("from UserProfile u where u.Login = :login")
				.SetParameter("login", login).UniqueResult<UserProfile>();
			string hash = isPlainPassword ? HashPassword(password) : password;
			if (user == null || user.Password != hash)
			{
				throw new AppException("error_wrong_login_password");
			}
			GlobalContextService.SetCurrentUser(user);
			return user;
		}

		/// <summary>Хеш пароля, как он хранится в UserProfile.Password: SHA-256 (UTF-8), hex прописными.</summary>
		public static string HashPassword(string password)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}
	}
}
