namespace JalvaTor.Framework.util.enumeration
{
	/// <summary>
	/// Роли пользователя.
	/// </summary>
	public enum UserRoleTitle
	{
		Administrator,
		Expert
	}
}
