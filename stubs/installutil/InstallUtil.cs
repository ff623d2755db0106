// Stand-in for installutil.exe, the host that runs an assembly's installers. Mono's own
// installutil rejects /name=value options and leaves Installer.Context unset, so an installer
// that reads Context.Parameters cannot run under it. Like installutil, this one gives every
// [RunInstaller(true)] Installer of the assembly an InstallContext whose Parameters hold the
// /name=value options as given (name in lower case), then runs Install and Commit, or Rollback
// after a failure.
//   mono installutil.exe /svname=127.0.0.1,1433 /newcreate=1 /validmsg=1 DBInstaller.dll
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace InstallUtilStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			InstallContext context = new InstallContext(null, new string[0]);
			List<string> assemblies = new List<string>();
			foreach (string arg in args)
			{
				if (arg.StartsWith("/") || arg.StartsWith("-"))
				{
					int eq = arg.IndexOf('=');
					context.Parameters[(eq < 0 ? arg.Substring(1) : arg.Substring(1, eq - 1)).ToLower()] = eq < 0 ? "true" : arg.Substring(eq + 1);
				}
				else
				{
					assemblies.Add(arg);
				}
			}
			foreach (string path in assemblies)
			{
				foreach (Type type in Assembly.LoadFrom(path).GetTypes())
				{
					object[] run = type.GetCustomAttributes(typeof(RunInstallerAttribute), true);
					if (!type.IsSubclassOf(typeof(Installer)) || run.Length == 0 || !((RunInstallerAttribute)run[0]).RunInstaller)
					{
						continue;
					}
					Installer installer = (Installer)Activator.CreateInstance(type);
					installer.Context = context;
					IDictionary state = new Hashtable();
					try
					{
						installer.Install(state);
						installer.Commit(state);
						Console.WriteLine("The install of " + type.FullName + " completed.");
					}
					catch (Exception e)
					{
						Console.Error.WriteLine(e.Message);
						installer.Rollback(state);
						return 1;
					}
				}
			}
			return 0;
		}
	}
}
