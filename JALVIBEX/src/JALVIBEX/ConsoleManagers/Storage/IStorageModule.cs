/*
 * Storage module contract: loading returns a success flag and a byte array through a callback, and
 * saving reports success.
 */
using JALVIBEX.ConsoleManagers.User;
using System;

namespace JALVIBEX.ConsoleManagers.Storage
{
	public interface IStorageModule : IModularModuleBase
	{
		void LoadStorageForUser(IConsoleUser a_ConsoleUser, Action<bool, byte[]> a_Callback);
		void SaveStorageForUser(IConsoleUser a_ConsoleUser, byte[] a_DataToSave, Action<bool> a_Callback);
	}
}
