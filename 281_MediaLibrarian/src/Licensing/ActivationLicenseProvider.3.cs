using System;
using System.IO;
using System.Text;
using System.Web.Services;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.ComponentModel;

#pragma warning disable 1591

namespace Licensing
{
    partial class ActivationLicenseProvider:LicenseProvider
	{
        partial class LicenseData2
        {
            internal bool ParseLicense(byte[] e)
            {
                try
                {
                    MemoryStream m=new MemoryStream(e);
                    BinaryReader n=new BinaryReader(m);
                    m.Position=0;

                    byte[] s=n.ReadBytes(n.ReadInt32());
                    byte[] @as=n.ReadBytes((int)(m.Length-4-s.Length));
                    n.Close();

                    string by=Encoding.Unicode.GetString(@as,0,@as.Length);

                    Entries.Clear();
                    Extras.Clear();

					string[] tokens=by.Split(new char[]{'|'});
					for(int i=0;i<tokens.Length/2;i++)
					{
						string data;
						string[] pair;

						switch(tokens[i*2])
						{
                            case "PRODUCT":
								AllowExport2=IsTrue(tokens[i*2+1]);
								break;
							
							case "TRIALMODE":
								AllowPrint=IsTrue(tokens[i*2+1]);
								break;

							case "LICENSEE":
								ContactUrl2=DecodeText(tokens[i*2+1]);
								break;

							case "ISPERSONAL":
								AllowOffline=IsTrue(tokens[i*2+1]);
								break;

							case "ISLGPL":
								AllowCopy=IsTrue(tokens[i*2+1]);
								break;

							case "ISPERCOMPONENT":
								AllowExport=IsTrue(tokens[i*2+1]);
								break;

							case "ISTIMELIMITED":
								AllowNetwork=IsTrue(tokens[i*2+1]);
								break;

							case "ISTIMEOUTYEAR":
								AllowNetwork2=IsTrue(tokens[i*2+1]);
								break;

							case "ISSITELIMITED":
								IsSiteLimited=IsTrue(tokens[i*2+1]);
								break;

							case "ISSTORELIMITED":
                                AllowPlugins = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISMACHINELIMITED":
                                IsMachineLimited = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISCOMPUTERLIMITED":
								ShowExpiredNotice=IsTrue(tokens[i*2+1]);
								break;

							case "SITENAME":
								OwnerName=DecodeText(tokens[i*2+1]);
								break;

							case "ISCOUNTRYLIMITED":
                                LogEvents = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISLANDIPLIMITED":
                                LogEvents2 = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISCITYLIMITED":
                                AutoRenew = IsTrue(tokens[i * 2 + 1]);
								break;

							case "EXPIRATIONDATELIMITED":
                                RequireReactivation = IsTrue(tokens[i * 2 + 1]);
								break;

							case "COUNTRYNAME":
                                ContactEmail = DecodeText(tokens[i * 2 + 1]);
								break;

							case "ISLACKINGNAME":
                                ContactUrl = DecodeText(tokens[i * 2 + 1]);
								break;

							case "LANGID":
								MaxUsers=ParseInt(tokens[i*2+1]);
								break;

							case "COUNTRYID":
								GraceDays=ParseInt(tokens[i*2+1]);
								break;

							case "ISPUBLIC":
								AllowDebug=IsTrue(tokens[i*2+1]);
								break;

							case "ISEXPORT":
								AllowVirtualMachine=IsTrue(tokens[i*2+1]);
								break;

							case "USERCOUNT":
								GracePeriodDays=ParseInt(tokens[i*2+1]);
								break;

							case "ISUNLIMITED":
								CheckRemote=IsTrue(tokens[i*2+1]);
								break;

							case "EXPIRATIONDATE":
								ExpiryDate=ParseDate(tokens[i*2+1]);
								break;

							case "ISFREEUPGRADELIMITED":
								IsPerpetual=IsTrue(tokens[i*2+1]);
								break;

							case "FREEUPGRADEYEARS":
								MaxAttempts=ParseInt(tokens[i*2+1]);
								break;

							case "ISSITE1NAMELIMITED":
								AllowTrialReset=IsTrue(tokens[i*2+1]);
								break;

							case "SITECOUNT":
                                Quantity = ParseInt(tokens[i * 2 + 1]);
								break;

							case "ISSTORENAMELIMITED":
                                AllowMultiMachine = IsTrue(tokens[i * 2 + 1]);
								break;

							case "STORECOUNT":
                                IntervalSeconds = ParseInt(tokens[i * 2 + 1]);
								break;

							case "ISMACHINENAMELIMITED":
                                AllowTransfer = IsTrue(tokens[i * 2 + 1]);
								break;

							case "MACHINECOUNT":
                                BatchSize = ParseInt(tokens[i * 2 + 1]);
								break;

							case "ISCOMPUTERNAMELIMITED":
                                IsBlocked = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISCOUNTRYNAMELIMITED":
                                IsEvaluation = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISLANDIPNAMELIMITED":
                                AllowRoaming = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISCITYNAMELIMITED":
                                AllowEdit = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISSHOWSPLASH":
                                LogToFile = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISALIVE":
                                IsDemo = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISRESTRICTED":
                                AllowLicenseCopy = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISUSELIMITED":
                                AllowHardwareChange = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISALERT":
								AllowRemoteDesktop=IsTrue(tokens[i*2+1]);
								break;

							case "ISCLOCK":
                                AllowRetry = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISSHOWINTERVAL":
                                AllowDebugger = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISDEBUG":
								AllowVmHost=IsTrue(tokens[i*2+1]);
								break;

							case "ISWEBNETWORKLIMITED":
                                AllowMigration = IsTrue(tokens[i * 2 + 1]);
								break;

							case "ISSHOWPROGRESS":
                                ShowMessage2 = IsTrue(tokens[i * 2 + 1]);
								break;

							case "PRODUCTVERSION":
								ServerUrl=DecodeText(tokens[i*2+1]);
								break;

							case "PRODUCTCAPTION":
								ApiEndpoint=DecodeText(tokens[i*2+1]);
								break;

							case "STOREID":
								Customer=DecodeText(tokens[i*2+1]);
								break;

							case "MACHINEID":
								Edition=DecodeText(tokens[i*2+1]);
								break;

							case "COMPUTERID":
								Features=DecodeText(tokens[i*2+1]);
								break;

							case "WEBNETWORKID":
								BackupPath=DecodeText(tokens[i*2+1]);
								break;

							case "MESSAGE":
								MessageText=DecodeText(tokens[i*2+1]);
								break;

							case "SITEADDRESS":
								CertificateName=DecodeText(tokens[i*2+1]);
								break;

							case "STORENAME":
								LastError=DecodeText(tokens[i*2+1]);
								break;

							case "MACHINENAME":
								Comment=DecodeText(tokens[i*2+1]);
								break;

							case "COMPLEXDATA":
								data=DecodeText(tokens[i*2+1]);
								pair=data.Split(new char[]{'|'});
								for(int j=0;j<pair.Length/2;j++) Extras.Add(pair[j*2],pair[j*2+1]);
								break;
						}
					}

				}
				catch
				{
					return false;
				}

                return true;
            }
            internal bool IsTrue(string e)
            {
                if(e=="T") return true;
                return false;
            }
            internal int ParseInt(string e)
            {
                return Convert.ToInt32(e);
            }
            internal string DecodeText(string e)
            {
                if(e.Length>0)
				{
				    byte[] bytes=Convert.FromBase64String(e);
				    return Encoding.Unicode.GetString(bytes,0,bytes.Length).Trim();
                }
                else
                    return "";
            }
            internal DateTime ParseDate(string e)
            {
                string year=e.Substring(0,4);
                string month=e.Substring(4,2);
                string day=e.Substring(6,2);

                return new DateTime(Convert.ToInt32(year),Convert.ToInt32(month),Convert.ToInt32(day));
            }
        }
        internal class LicenseActivator
        {
            private object activator;
            public LicenseActivator(string e)
            {
                activator=new ActivationService(e);
            }
            public byte[] Activate2(byte[] e)
            {
                return ((ActivationService)activator).Activate(e);
            }
        }
        [System.Diagnostics.DebuggerStepThrough()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Web.Services.WebServiceBindingAttribute(Name = "ActivationServiceSoap", Namespace = "http://tempuri.org/")]
        internal class ActivationService : System.Web.Services.Protocols.SoapHttpClientProtocol
        {
            private System.Threading.SendOrPostCallback onActivateCompleted;
            private ActivateCompletedEventHandler activateCompletedHandler;
            public ActivationService(string e)
            {
                this.Url=e;
            }
            public event ActivateCompletedEventHandler ActivateCompleted
            {
                add
                {
                    ActivateCompletedEventHandler handler=this.activateCompletedHandler;
                    ActivateCompletedEventHandler exchangeDetectionCompleted2;
                    do
                    {
                        exchangeDetectionCompleted2=handler;
                        ActivateCompletedEventHandler value2=(ActivateCompletedEventHandler)Delegate.Combine(exchangeDetectionCompleted2,value);
                        handler=System.Threading.Interlocked.CompareExchange<ActivateCompletedEventHandler>(ref this.activateCompletedHandler,value2,exchangeDetectionCompleted2);
                    }
                    while((object)handler!=(object)exchangeDetectionCompleted2);
                }
                remove
                {
                    ActivateCompletedEventHandler handler=this.activateCompletedHandler;
                    ActivateCompletedEventHandler exchangeDetectionCompleted2;
                    do
                    {
                        exchangeDetectionCompleted2=handler;
                        ActivateCompletedEventHandler value2=(ActivateCompletedEventHandler)Delegate.Remove(exchangeDetectionCompleted2,value);
                        handler=System.Threading.Interlocked.CompareExchange<ActivateCompletedEventHandler>(ref this.activateCompletedHandler,value2,exchangeDetectionCompleted2);
                    }
                    while((object)handler!=(object)exchangeDetectionCompleted2);
                }
            }
            [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Activate",RequestNamespace = "http://tempuri.org/",ResponseNamespace = "http://tempuri.org/",Use = System.Web.Services.Description.SoapBindingUse.Literal,ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
            [return : System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
            public byte[] Activate([System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")] byte[] license)
            {
                object[] results=this.Invoke("Activate",new object[]{license});
                return ((byte[])(results[0]));
            }
            public System.IAsyncResult BeginActivate(byte[] e,System.AsyncCallback m,object n)
            {
                return this.BeginInvoke("Activate",new object[]{e},m,n);
            }
            public byte[] EndActivate(System.IAsyncResult e)
            {
                object[] m=this.EndInvoke(e);
                return ((byte[])(m[0]));
            }
            public void ActivateAsync(byte[] e)
            {
                this.ActivateAsync(e,null);
            }
            public void ActivateAsync(byte[] e,object m)
            {
                if((this.onActivateCompleted==null))
                {
                    this.onActivateCompleted=new System.Threading.SendOrPostCallback(this.OnActivateCompleted);
                }
                this.InvokeAsync("Activate",new object[]{e},this.onActivateCompleted,m);
            }
            private void OnActivateCompleted(object e)
            {
                if((this.activateCompletedHandler!=null))
                {
                    System.Web.Services.Protocols.InvokeCompletedEventArgs m=((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                    this.activateCompletedHandler(this,new ActivateCompletedEventArgs(m.Results,m.Error,m.Cancelled,m.UserState));
                }
            }
            public void CancelActivate(object e)
            {
                this.CancelAsync(e);
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Diagnostics.DebuggerStepThrough()]
        internal class ActivateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
        {
            private object[] results;
            internal ActivateCompletedEventArgs(object[] e,Exception m,bool n,object s) : 
                    base(m,n,s)
            {
                this.results=e;
            }
            [System.Runtime.CompilerServices.SpecialNameAttribute()]
            public byte[] Result()
            {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
        private class FlushableHandle
        {
            internal static FlushableHandle Instance;
            internal Timer timer;
            private LicenseData2 licenseData;
            private Assembly assembly;
            public FlushableHandle(LicenseData2 e,Assembly m)
            {
                this.assembly=m;
                this.licenseData=e;
            }
            public void Release()
            {
                if(this.timer!=null) this.timer.Dispose();
                Instance=null;
            }
            internal void CheckLicense(object e)
            {
                try
                {
                    timer.Dispose();
                }
                catch
                {
                }

                try
                {
                    ActionDispatcher.GetInstance().Dispatch(ActionCode.LicenseInvalid);
                    if(ActionDispatcher.GetInstance().GetSessionState()==SessionInfo.Running) ActionDispatcher.GetInstance().EndSession(ActionDispatcher.GetInstance().GetCurrentSession());
                    if(ActionDispatcher.GetInstance().GetSessionState()==SessionInfo.Waiting) ActionDispatcher.GetInstance().CancelSession(ActionDispatcher.GetInstance().GetCurrentSession());
                    if(licenseData.ShowMessage2)
                    {
                        ActivationRetryTask.RetryTimer=new Timer(new TimerCallback(new ActivationRetryTask().OnRetryTimer),null,90*1000,30*1000);

                        if(licenseData.LogToFile)
                        {
                            try
                            {
                                EnableWindow(Process.GetCurrentProcess().MainWindowHandle,false); 
                            }
                            catch
                            {
                            }
                        }

                        string msg=licenseData.MessageText;
                        ShowMessage(msg);
                    }

                    if(licenseData.LogToFile)
                    {
                        try
                        {
                            TerminateProcess(GetCurrentProcess(),1);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }
        private class ActivationRetryTask
        {
            internal static Timer RetryTimer;
            public ActivationRetryTask()
            {
            }
            internal void OnRetryTimer(object e)
            {
                RetryTimer.Dispose();
                try
                {
                    TerminateProcess(GetCurrentProcess(),1);
                }
                catch
                {
                }
            }
        }
        private partial class FlushableTarget
        {	
            internal static FlushableTarget Instance;
            internal Timer RefreshTimer;
			internal int AttemptCount;
			internal int MaxAttempts;
            private LicenseData2 licenseData;
            private LicenseData settings;
            private Type targetType;
			private byte[] publicKey=new byte[]{};
			private byte[] signature=new byte[]{};
            public FlushableTarget(LicenseData2 e,LicenseData m,Type n,byte[] s,byte[] @as)
            {
                licenseData=e;
                settings=m;
                targetType=n;          
				publicKey=s;
				signature=@as;
            }
            public void Release()
            {
                if(this.RefreshTimer!=null) this.RefreshTimer.Dispose();
                Instance=null;
            }
        }

        #pragma warning restore 1591
	}
}
