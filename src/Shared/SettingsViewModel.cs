/*
 * View model for the settings screen, where the server address and the proxy are chosen. On
 * creation it builds the localized environment names and reads the current server address and
 * proxy host. The set methods copy preset addresses from the configuration flag into ServerIP,
 * ChangeProxyServer applies a host:port proxy, and SaveConf stores the address and shows the
 * splash screen. Only the selected environment position is written and restored across view
 * recreation.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class SettingsViewModel : BaseViewModel
    {
        public List<string> Addresses;
        public int selectedEnvPosition;

        private string _serverIP;
        private string _proxyHost;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // Reset to 0 on each creation; ReadViewModelAttributes can then restore the saved
            // value.
            selectedEnvPosition=0;
            // Five entries, so the valid positions are 0 to 4.
            Addresses = new List<string> { LanguageUtils.LocalizedString("serverProduction"),
                                         LanguageUtils.LocalizedString("serverLocal"),
                                         LanguageUtils.LocalizedString("serverQa"),
                                         LanguageUtils.LocalizedString("serverUat"), 
                                         LanguageUtils.LocalizedString("serverDev") };
            ServerIP = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetServerIp();
			ProxyHost = SmartHttpClient.getProxyHost();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);

            viewModelAttributesMediator.PutInt("env",
                                               this.selectedEnvPosition);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);

            this.selectedEnvPosition = viewModelAttributesMediator.GetInt("env", 0);
        }

        public string ServerIP
        {
            get
            {
                return _serverIP;
            }
            set
            {
                _serverIP = value;
                base.RaisePropertyChanged(() => ServerIP);
            }
        }

        public string ProxyHost
        {
            get
            {
                return _proxyHost;
            }
            set
            {
                _proxyHost = value;
                base.RaisePropertyChanged(() => ProxyHost);
            }
        }

		public void GoBack()
		{
			var nav = SmartResolver.GetInstance<IAdminNavigatior>();
			nav.NavigateAsOperator();
		}

        public void setToQa()
        {
			this.IpSet(SmartResolver.GetInstance<IConfigurationFlag>().QA_IP());
        }

        public void setToProduction()
        {
			this.IpSet(SmartResolver.GetInstance<IConfigurationFlag>().ServerIp());
        }

        public void setToUat()
        {
			this.IpSet(SmartResolver.GetInstance<IConfigurationFlag>().UAT_IP());
        }

        public void setToDev()
        {
			this.IpSet(SmartResolver.GetInstance<IConfigurationFlag>().Dev_Ip());
        }

        public void setToBlank()
        {
			// The field becomes empty, which SaveConf then treats as shorter than four characters.
			this.IpSet("");
        }

        public void ChangeProxyServer(string proxy)
        {
            if (proxy != "")
            {
                string[] split = proxy.Split(':');

                if (split.Length == 2)
                {
                    string host = split[0];
                    string port = split[1];

                    SmartHttpClient.setProxyEnabled(true, host, port);
                }
                else
                {
                    SmartHttpClient.setProxyEnabled(false, null, null);
                }
            }
            else
            {
                SmartHttpClient.setProxyEnabled(false, null, null);
            }

        }

        public void SaveConf()
        {
            // Entries shorter than four characters are treated as a short suffix: "15", for
            // example, is placed between the fixed prefix and the port in localIpSet.
            if (_serverIP.Length < 4)
            {
                _serverIP = localIpSet();
            }
            // Stored first, then written back through the property so bindings update, then the
            // splash screen is shown.
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetServerIp(_serverIP);
            this.IpSet(_serverIP);
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
           
        }

       

        string localIpSet()
        {
            
            // Joins the raw entry between a fixed prefix and a port suffix without checking the
            // entry.
            return "http://192.168.1."+_serverIP+":8081";

        }

        void IpSet(string serverip)
        {
           
            
            // Goes through the property setter so that the change notification fires.
            this.ServerIP = serverip;
        }
    }
}
