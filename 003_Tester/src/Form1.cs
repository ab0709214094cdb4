using System;
using System.Configuration;
using System.ServiceModel;
using System.Windows.Forms;
using WelvaLix.ESB;

namespace Tester
{
    /// <summary>
    /// The main window: the repository folder and what the repository service answered. The service
    /// calls it on its own thread, so each method does its control work on the UI thread.
    /// </summary>
    public partial class Form1 : Form, IExtension<ServiceHostBase>
    {
        public Form1()
        {
            InitializeComponent();
            textBoxRepository.Text = ConfigurationManager.AppSettings["RepositoryFolder"];
        }

        public void Attach(ServiceHostBase owner)
        {
        }

        public void Detach(ServiceHostBase owner)
        {
        }

        public string GetMetadataPath(string hostName, string applicationName, string machineName)
        {
            return (string)OnUiThread(() => textBoxRepository.Text);
        }

        public void ShowMetadata(HostMetadata metadata)
        {
            OnUiThread(() =>
            {
                listBoxMetadata.Items.Add(string.Format("{0} on {1} ({2}): {3} services", metadata.HostName, metadata.MachineName, metadata.ApplicationName, metadata.List.Count));
                foreach (ServiceMetadata service in metadata.List)
                {
                    listBoxMetadata.Items.Add(string.Format("    {0}/{1} {2}", service.AppDomainHostName, service.Name, service.BaseAddresses));
                }
                return null;
            });
        }

        public void AddItemErrorToListBox(string error)
        {
            OnUiThread(() => listBoxMetadata.Items.Add("Error: " + error));
        }

        object OnUiThread(Func<object> work)
        {
            return InvokeRequired ? Invoke(work) : work();
        }
    }
}
