using System.Reflection;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.service
{
	/// <summary>
	/// Общий контекст приложения: сборка с моделями, глобальные ресурсы, текущие рабочее место и пользователь.
	/// </summary>
	public static class GlobalContextService
	{
		private static string assemblyName;
		private static Assembly assembly;
		private static IGlobalResourceManager globalResourceManager;
		private static Arm currentArm;
		private static UserProfile currentUser;

		public static void SetAssemblyName(string name) { assemblyName = name; }

		public static void SetAssembly(Assembly value) { assembly = value; }

		/// <summary>Сборка приложения, чьи модели отображаются в базу; по умолчанию - сборка фреймворка.</summary>
		public static Assembly GetAssembly() { return assembly ?? typeof(GlobalContextService).Assembly; }

		public static void SetGlobalResourseManager(IGlobalResourceManager manager) { globalResourceManager = manager; }

		public static IGlobalResourceManager GetGlobalResourseManager() { return globalResourceManager; }

		public static Arm GetCurrentArm() { return currentArm; }

		public static void SetCurrentArm(Arm arm) { currentArm = arm; }

		public static UserProfile GetCurrentUser() { return currentUser; }

		public static void SetCurrentUser(UserProfile user) { currentUser = user; }
	}
}
