/*
 * Configures .NET Remoting from the application's own config file, then serves until Enter is
 * pressed.
 */
using System;
using System.Runtime.Remoting;
namespace CustomRemotingHost {
  internal class RemotingHost {
    private static void Main(string[] args) {
      string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
      RemotingConfiguration.Configure(configFile);
      Console.WriteLine("Custom Remoting host running");
      // Returning from Main would end the process and stop the remoting channels.
      Console.ReadLine();
    }
  }
}
