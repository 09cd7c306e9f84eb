/*
 * Names four version-string styles, vsFull (0) through vsApp (3), in one byte.
 */
namespace RensaLix {

	public enum TVerStrStyle : byte {
		vsFull = 0,
		vsRelease = 1,
		vsReleaseUser = 2,
		vsApp = 3
	};
} // RensaLix
