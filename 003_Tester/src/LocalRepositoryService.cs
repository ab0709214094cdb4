/*
 * Answers a WCF bootstrap request with a HostMetadata built from a folder tree on disk plus the
 * entries of LR.GetMetadata or LR.GetMetadata2. The public GetMetadata finds the Form1 registered
 * as a host extension, asks it for the storage path, passes that to the private overload, then
 * shows the result on the form. The private overload walks host, service and entry folders,
 * collects one file per known extension, reads vs.baseAddresses from the entry's config, appends
 * LR's list and can filter by service name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Activation;

using WebMethodAttribute = System.ServiceModel.OperationContractAttribute;
using WebServiceAttribute = System.ServiceModel.ServiceContractAttribute;

using WelvaLix.ESB;
using System.Configuration;
using System.IO;


namespace Tester
{
	/// <summary>
	/// With UseSynchronizationContext off, WCF does not post operations to the form's
	/// synchronization context, so they run on WCF's own threads.
	/// </summary>
	[ServiceBehavior(UseSynchronizationContext = false)]
	public class LocalRepositoryService : IBootstrap
	{
		public HostMetadata GetMetadata( string hostName, string applicationName, string machineName, string optionServiceName )
		{
			HostMetadata ret = null;
			// Form1 must already be in the host's Extensions; Find returns null otherwise.
			Form1 form1 = OperationContext.Current.Host.Extensions.Find<Form1>();
			try
			{
				string storageLocation = form1.GetMetadataPath( hostName, applicationName, machineName );
				ret = GetMetadata( storageLocation, hostName, applicationName, machineName, optionServiceName );
				form1.ShowMetadata( ret );
			}
			catch( Exception rex )
			{
				// Shows the inner exception's message when there is one, otherwise the outer
				// message; the method then returns null.
				form1.AddItemErrorToListBox( ( rex.InnerException == null ) ? rex.Message : rex.InnerException.Message );
			}
			return ret;
		}

		private HostMetadata GetMetadata( string storageLocation, string hostName, string applicationName, string machineName, string optionServiceName )
		{
			HostMetadata ret = new HostMetadata()
			{
				HostName = hostName,
				ApplicationName = applicationName,
				MachineName = machineName,
			};
			string[] appDomains = Directory.GetDirectories( storageLocation );
			foreach( string appDomain in appDomains )
			{
				DirectoryInfo appDomainDi = new DirectoryInfo( appDomain );
				// Names starting with "[" are skipped at this and each deeper level.
				if( appDomainDi.Name.StartsWith( "[" ) ) continue;
				// is one of ours?
				if( appDomainDi.Name == hostName )
				{
					string[] services = Directory.GetDirectories( appDomain );
					foreach( string service in services )
					{
						DirectoryInfo serviceDi = new DirectoryInfo( service );
						if( serviceDi.Name.StartsWith( "[" ) ) continue;

						string[] entries = Directory.GetDirectories( service );
						foreach( string entry in entries )
						{
							DirectoryInfo entryDi = new DirectoryInfo( entry );
							if( entryDi.Name.StartsWith( "[" ) ) continue;

							string baseAddresses = string.Empty;
							string config = string.Empty;
							string xoml = string.Empty;
							string rules = string.Empty;
							string wsdl = string.Empty;
							string xslt = string.Empty;
							string[] files = Directory.GetFiles( entry );
							foreach( string file in files )
							{
								if( Path.GetFileName( file ).StartsWith( "[" ) ) continue;
								string ext = Path.GetExtension( file );
								// When two files share an extension, the later one enumerated
								// wins; an absent kind stays empty.
								if( ext == ".config" ) config = Path.GetFullPath( file );
								else if( ext == ".xoml" ) xoml = Path.GetFullPath( file );
								else if( ext == ".rules" ) rules = Path.GetFullPath( file );
								else if( ext == ".wsdl" ) wsdl = Path.GetFullPath( file );
								else if( ext == ".xslt" ) xslt = Path.GetFullPath( file );
							}
							KeyValueConfigurationCollection settings = ConfigHelper.AppSettings( config );
							if( settings != null && settings.Count > 0 )
							{
								// BaseAddresses stays empty unless the config defines this key.
								if( settings.AllKeys.Contains( "vs.baseAddresses" ) )
								{
									baseAddresses = settings[ "vs.baseAddresses" ].Value;
								}
							}

							ret.List.Add( new ServiceMetadata()
							{
								AppDomainHostName = serviceDi.Name,
								Name = entryDi.Name,
								Config = config,
								Xoml = xoml,
								Rules = rules,
								Wsdl = wsdl,
								Xslt = xslt,
								BaseAddresses = baseAddresses
							} );
						}
					}
					// Only the first folder named after the host is read.
					break;
				}
			}

			// Only the host name "WebApplication_Test" takes GetMetadata2.
			HostMetadata hm = hostName == "WebApplication_Test" ? LR.GetMetadata2 : LR.GetMetadata;
			ret.List.AddRange( hm.List );
			// AssemblyNames come from LR alone; the disk walk never sets them.
			ret.AssemblyNames = hm.AssemblyNames;
			// Null, empty or "*" keep every entry.
			if( string.IsNullOrEmpty( optionServiceName ) || optionServiceName == "*" ) return ret;
			// Filters the merged list, so with optionServiceName "Orders" only entries named
			// "Orders", from disk or LR, remain.
			ret.List.RemoveAll( sm => sm.Name != optionServiceName );
			return ret;
		}
	}
}
