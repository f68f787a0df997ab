/*
 * Holds the status codes that server and store calls report.
 */
namespace ServerConstants {
	public enum ResponceStatusCodes {
		Success,
		NoResponce,
		FailToupdate,
		StoreNotEnoughGold,
		StoreNotEnoughCash
	}
}
