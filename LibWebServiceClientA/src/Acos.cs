namespace LibWebServiceClientA {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AcosSoap", Namespace="https://ca1.solvidor.at:5032/KartenAktivierungHS")]
    public class Acos : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckCardCanBeActivatedOperationCompleted;
        
        private System.Threading.SendOrPostCallback CardExistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCardEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckCardIdentrecordCmsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkAuthenticateOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkVerifyKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateInitializeOperationCompleted;
        
        private System.Threading.SendOrPostCallback QueryZmrOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckContractDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSignatoryContractOperationCompleted;
        
        private System.Threading.SendOrPostCallback IssueCertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentFormDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentPinDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkPersSigOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkAuthenticateDecOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkPersDecOperationCompleted;
        
        private System.Threading.SendOrPostCallback AsmBkPersDec2OperationCompleted;
        
        private System.Threading.SendOrPostCallback CardPickupDoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback ArchiveDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback FinalizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPinStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPinStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActivationStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetActivationStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadProductDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadEncKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsIdentLinkSetOperationCompleted;
        
        public Acos() {
            this.Url = "https://test1.solvidor.at:5032/kartenaktivierungHSTest/acos.asmx";
        }
        
        public event CheckCardCanBeActivatedCompletedEventHandler CheckCardCanBeActivatedCompleted;
        
        public event CardExistsCompletedEventHandler CardExistsCompleted;
        
        public event CreateCardEntryCompletedEventHandler CreateCardEntryCompleted;
        
        public event CheckCardIdentrecordCmsDataCompletedEventHandler CheckCardIdentrecordCmsDataCompleted;
        
        public event AsmBkAuthenticateCompletedEventHandler AsmBkAuthenticateCompleted;
        
        public event AsmBkVerifyKeyCompletedEventHandler AsmBkVerifyKeyCompleted;
        
        public event GenerateInitializeCompletedEventHandler GenerateInitializeCompleted;
        
        public event QueryZmrCompletedEventHandler QueryZmrCompleted;
        
        public event CheckContractDataCompletedEventHandler CheckContractDataCompleted;
        
        public event UpdateSignatoryContractCompletedEventHandler UpdateSignatoryContractCompleted;
        
        public event IssueCertificatesCompletedEventHandler IssueCertificatesCompleted;
        
        public event GetDocumentFormDataCompletedEventHandler GetDocumentFormDataCompleted;
        
        public event GetDocumentPinDataCompletedEventHandler GetDocumentPinDataCompleted;
        
        public event AsmBkPersSigCompletedEventHandler AsmBkPersSigCompleted;
        
        public event AsmBkAuthenticateDecCompletedEventHandler AsmBkAuthenticateDecCompleted;
        
        public event AsmBkPersDecCompletedEventHandler AsmBkPersDecCompleted;
        
        public event AsmBkPersDec2CompletedEventHandler AsmBkPersDec2Completed;
        
        public event CardPickupDoneCompletedEventHandler CardPickupDoneCompleted;
        
        public event ArchiveDataCompletedEventHandler ArchiveDataCompleted;
        
        public event FinalizeCompletedEventHandler FinalizeCompleted;
        
        public event GetPinStateCompletedEventHandler GetPinStateCompleted;
        
        public event SetPinStateCompletedEventHandler SetPinStateCompleted;
        
        public event GetActivationStateCompletedEventHandler GetActivationStateCompleted;
        
        public event SetActivationStateCompletedEventHandler SetActivationStateCompleted;
        
        public event LoadProductDataCompletedEventHandler LoadProductDataCompleted;
        
        public event LoadEncKeyCompletedEventHandler LoadEncKeyCompleted;
        
        public event IsIdentLinkSetCompletedEventHandler IsIdentLinkSetCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CheckCardCanBeActivated", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckCardCanBeActivated(string sid, string idicc, out int extStatus) {
            object[] results = this.Invoke("CheckCardCanBeActivated", new object[] {
                        sid,
                        idicc});
            extStatus = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckCardCanBeActivated(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckCardCanBeActivated", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndCheckCardCanBeActivated(System.IAsyncResult asyncResult, out int extStatus) {
            object[] results = this.EndInvoke(asyncResult);
            extStatus = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void CheckCardCanBeActivatedAsync(string sid, string idicc) {
            this.CheckCardCanBeActivatedAsync(sid, idicc, null);
        }
        
        public void CheckCardCanBeActivatedAsync(string sid, string idicc, object userState) {
            if ((this.CheckCardCanBeActivatedOperationCompleted == null)) {
                this.CheckCardCanBeActivatedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCardCanBeActivatedOperationCompleted);
            }
            this.InvokeAsync("CheckCardCanBeActivated", new object[] {
                        sid,
                        idicc}, this.CheckCardCanBeActivatedOperationCompleted, userState);
        }
        
        private void OnCheckCardCanBeActivatedOperationCompleted(object arg) {
            if ((this.CheckCardCanBeActivatedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCardCanBeActivatedCompleted(this, new CheckCardCanBeActivatedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CardExists", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CardExists(string sid, string idicc) {
            object[] results = this.Invoke("CardExists", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCardExists(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CardExists", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndCardExists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void CardExistsAsync(string sid, string idicc) {
            this.CardExistsAsync(sid, idicc, null);
        }
        
        public void CardExistsAsync(string sid, string idicc, object userState) {
            if ((this.CardExistsOperationCompleted == null)) {
                this.CardExistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCardExistsOperationCompleted);
            }
            this.InvokeAsync("CardExists", new object[] {
                        sid,
                        idicc}, this.CardExistsOperationCompleted, userState);
        }
        
        private void OnCardExistsOperationCompleted(object arg) {
            if ((this.CardExistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CardExistsCompleted(this, new CardExistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CreateCardEntry", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateCardEntry(string sid, string idicc, string cin, int csn, float acosversion) {
            object[] results = this.Invoke("CreateCardEntry", new object[] {
                        sid,
                        idicc,
                        cin,
                        csn,
                        acosversion});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateCardEntry(string sid, string idicc, string cin, int csn, float acosversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateCardEntry", new object[] {
                        sid,
                        idicc,
                        cin,
                        csn,
                        acosversion}, callback, asyncState);
        }
        
        public bool EndCreateCardEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void CreateCardEntryAsync(string sid, string idicc, string cin, int csn, float acosversion) {
            this.CreateCardEntryAsync(sid, idicc, cin, csn, acosversion, null);
        }
        
        public void CreateCardEntryAsync(string sid, string idicc, string cin, int csn, float acosversion, object userState) {
            if ((this.CreateCardEntryOperationCompleted == null)) {
                this.CreateCardEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCardEntryOperationCompleted);
            }
            this.InvokeAsync("CreateCardEntry", new object[] {
                        sid,
                        idicc,
                        cin,
                        csn,
                        acosversion}, this.CreateCardEntryOperationCompleted, userState);
        }
        
        private void OnCreateCardEntryOperationCompleted(object arg) {
            if ((this.CreateCardEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCardEntryCompleted(this, new CreateCardEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CheckCardIdentrecordCmsData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckCardIdentrecordCmsData(string sid, string idicc, string strIdentRecord, string widerrufspwd, out ExtendedErrorCode ExtErrorCode) {
            object[] results = this.Invoke("CheckCardIdentrecordCmsData", new object[] {
                        sid,
                        idicc,
                        strIdentRecord,
                        widerrufspwd});
            ExtErrorCode = ((ExtendedErrorCode)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckCardIdentrecordCmsData(string sid, string idicc, string strIdentRecord, string widerrufspwd, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckCardIdentrecordCmsData", new object[] {
                        sid,
                        idicc,
                        strIdentRecord,
                        widerrufspwd}, callback, asyncState);
        }
        
        public bool EndCheckCardIdentrecordCmsData(System.IAsyncResult asyncResult, out ExtendedErrorCode ExtErrorCode) {
            object[] results = this.EndInvoke(asyncResult);
            ExtErrorCode = ((ExtendedErrorCode)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void CheckCardIdentrecordCmsDataAsync(string sid, string idicc, string strIdentRecord, string widerrufspwd) {
            this.CheckCardIdentrecordCmsDataAsync(sid, idicc, strIdentRecord, widerrufspwd, null);
        }
        
        public void CheckCardIdentrecordCmsDataAsync(string sid, string idicc, string strIdentRecord, string widerrufspwd, object userState) {
            if ((this.CheckCardIdentrecordCmsDataOperationCompleted == null)) {
                this.CheckCardIdentrecordCmsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCardIdentrecordCmsDataOperationCompleted);
            }
            this.InvokeAsync("CheckCardIdentrecordCmsData", new object[] {
                        sid,
                        idicc,
                        strIdentRecord,
                        widerrufspwd}, this.CheckCardIdentrecordCmsDataOperationCompleted, userState);
        }
        
        private void OnCheckCardIdentrecordCmsDataOperationCompleted(object arg) {
            if ((this.CheckCardIdentrecordCmsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCardIdentrecordCmsDataCompleted(this, new CheckCardIdentrecordCmsDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkAuthenticate", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkAuthenticate(string sid, string idicc, string RND_ICC, string RND_IFD, string AUTH_ICC, string ID_IFD, string PK_ICC_AUTH_CV_Cert, out string PK_CGA_AUTH, out string AUTH_IFD, out string MAC_RB, out string MAC_CP) {
            object[] results = this.Invoke("AsmBkAuthenticate", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        RND_IFD,
                        AUTH_ICC,
                        ID_IFD,
                        PK_ICC_AUTH_CV_Cert});
            PK_CGA_AUTH = ((string)(results[1]));
            AUTH_IFD = ((string)(results[2]));
            MAC_RB = ((string)(results[3]));
            MAC_CP = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkAuthenticate(string sid, string idicc, string RND_ICC, string RND_IFD, string AUTH_ICC, string ID_IFD, string PK_ICC_AUTH_CV_Cert, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkAuthenticate", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        RND_IFD,
                        AUTH_ICC,
                        ID_IFD,
                        PK_ICC_AUTH_CV_Cert}, callback, asyncState);
        }
        
        public bool EndAsmBkAuthenticate(System.IAsyncResult asyncResult, out string PK_CGA_AUTH, out string AUTH_IFD, out string MAC_RB, out string MAC_CP) {
            object[] results = this.EndInvoke(asyncResult);
            PK_CGA_AUTH = ((string)(results[1]));
            AUTH_IFD = ((string)(results[2]));
            MAC_RB = ((string)(results[3]));
            MAC_CP = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public void AsmBkAuthenticateAsync(string sid, string idicc, string RND_ICC, string RND_IFD, string AUTH_ICC, string ID_IFD, string PK_ICC_AUTH_CV_Cert) {
            this.AsmBkAuthenticateAsync(sid, idicc, RND_ICC, RND_IFD, AUTH_ICC, ID_IFD, PK_ICC_AUTH_CV_Cert, null);
        }
        
        public void AsmBkAuthenticateAsync(string sid, string idicc, string RND_ICC, string RND_IFD, string AUTH_ICC, string ID_IFD, string PK_ICC_AUTH_CV_Cert, object userState) {
            if ((this.AsmBkAuthenticateOperationCompleted == null)) {
                this.AsmBkAuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkAuthenticateOperationCompleted);
            }
            this.InvokeAsync("AsmBkAuthenticate", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        RND_IFD,
                        AUTH_ICC,
                        ID_IFD,
                        PK_ICC_AUTH_CV_Cert}, this.AsmBkAuthenticateOperationCompleted, userState);
        }
        
        private void OnAsmBkAuthenticateOperationCompleted(object arg) {
            if ((this.AsmBkAuthenticateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkAuthenticateCompleted(this, new AsmBkAuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkVerifyKey", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkVerifyKey(string sid, string idicc, string RESPONSE_RB, string RESPONSE_CP) {
            object[] results = this.Invoke("AsmBkVerifyKey", new object[] {
                        sid,
                        idicc,
                        RESPONSE_RB,
                        RESPONSE_CP});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkVerifyKey(string sid, string idicc, string RESPONSE_RB, string RESPONSE_CP, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkVerifyKey", new object[] {
                        sid,
                        idicc,
                        RESPONSE_RB,
                        RESPONSE_CP}, callback, asyncState);
        }
        
        public bool EndAsmBkVerifyKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void AsmBkVerifyKeyAsync(string sid, string idicc, string RESPONSE_RB, string RESPONSE_CP) {
            this.AsmBkVerifyKeyAsync(sid, idicc, RESPONSE_RB, RESPONSE_CP, null);
        }
        
        public void AsmBkVerifyKeyAsync(string sid, string idicc, string RESPONSE_RB, string RESPONSE_CP, object userState) {
            if ((this.AsmBkVerifyKeyOperationCompleted == null)) {
                this.AsmBkVerifyKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkVerifyKeyOperationCompleted);
            }
            this.InvokeAsync("AsmBkVerifyKey", new object[] {
                        sid,
                        idicc,
                        RESPONSE_RB,
                        RESPONSE_CP}, this.AsmBkVerifyKeyOperationCompleted, userState);
        }
        
        private void OnAsmBkVerifyKeyOperationCompleted(object arg) {
            if ((this.AsmBkVerifyKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkVerifyKeyCompleted(this, new AsmBkVerifyKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/GenerateInitialize", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GenerateInitialize(string sid, string idicc) {
            object[] results = this.Invoke("GenerateInitialize", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGenerateInitialize(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GenerateInitialize", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndGenerateInitialize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void GenerateInitializeAsync(string sid, string idicc) {
            this.GenerateInitializeAsync(sid, idicc, null);
        }
        
        public void GenerateInitializeAsync(string sid, string idicc, object userState) {
            if ((this.GenerateInitializeOperationCompleted == null)) {
                this.GenerateInitializeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateInitializeOperationCompleted);
            }
            this.InvokeAsync("GenerateInitialize", new object[] {
                        sid,
                        idicc}, this.GenerateInitializeOperationCompleted, userState);
        }
        
        private void OnGenerateInitializeOperationCompleted(object arg) {
            if ((this.GenerateInitializeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateInitializeCompleted(this, new GenerateInitializeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/QueryZmr", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool QueryZmr(string sid, string idicc, out string StatusCode, out string StatusText) {
            object[] results = this.Invoke("QueryZmr", new object[] {
                        sid,
                        idicc});
            StatusCode = ((string)(results[1]));
            StatusText = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginQueryZmr(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryZmr", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndQueryZmr(System.IAsyncResult asyncResult, out string StatusCode, out string StatusText) {
            object[] results = this.EndInvoke(asyncResult);
            StatusCode = ((string)(results[1]));
            StatusText = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void QueryZmrAsync(string sid, string idicc) {
            this.QueryZmrAsync(sid, idicc, null);
        }
        
        public void QueryZmrAsync(string sid, string idicc, object userState) {
            if ((this.QueryZmrOperationCompleted == null)) {
                this.QueryZmrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryZmrOperationCompleted);
            }
            this.InvokeAsync("QueryZmr", new object[] {
                        sid,
                        idicc}, this.QueryZmrOperationCompleted, userState);
        }
        
        private void OnQueryZmrOperationCompleted(object arg) {
            if ((this.QueryZmrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryZmrCompleted(this, new QueryZmrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CheckContractData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckContractData(string sid, string idicc, out bool DoWeNeedContractEditPageForSignatory, out bool DoWeNeedContractEditPageForContract, out string[] DataFields) {
            object[] results = this.Invoke("CheckContractData", new object[] {
                        sid,
                        idicc});
            DoWeNeedContractEditPageForSignatory = ((bool)(results[1]));
            DoWeNeedContractEditPageForContract = ((bool)(results[2]));
            DataFields = ((string[])(results[3]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckContractData(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckContractData", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndCheckContractData(System.IAsyncResult asyncResult, out bool DoWeNeedContractEditPageForSignatory, out bool DoWeNeedContractEditPageForContract, out string[] DataFields) {
            object[] results = this.EndInvoke(asyncResult);
            DoWeNeedContractEditPageForSignatory = ((bool)(results[1]));
            DoWeNeedContractEditPageForContract = ((bool)(results[2]));
            DataFields = ((string[])(results[3]));
            return ((bool)(results[0]));
        }
        
        public void CheckContractDataAsync(string sid, string idicc) {
            this.CheckContractDataAsync(sid, idicc, null);
        }
        
        public void CheckContractDataAsync(string sid, string idicc, object userState) {
            if ((this.CheckContractDataOperationCompleted == null)) {
                this.CheckContractDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckContractDataOperationCompleted);
            }
            this.InvokeAsync("CheckContractData", new object[] {
                        sid,
                        idicc}, this.CheckContractDataOperationCompleted, userState);
        }
        
        private void OnCheckContractDataOperationCompleted(object arg) {
            if ((this.CheckContractDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckContractDataCompleted(this, new CheckContractDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/UpdateSignatoryContract", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateSignatoryContract(string sid, string idicc, string[] DataFields) {
            object[] results = this.Invoke("UpdateSignatoryContract", new object[] {
                        sid,
                        idicc,
                        DataFields});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateSignatoryContract(string sid, string idicc, string[] DataFields, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateSignatoryContract", new object[] {
                        sid,
                        idicc,
                        DataFields}, callback, asyncState);
        }
        
        public bool EndUpdateSignatoryContract(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void UpdateSignatoryContractAsync(string sid, string idicc, string[] DataFields) {
            this.UpdateSignatoryContractAsync(sid, idicc, DataFields, null);
        }
        
        public void UpdateSignatoryContractAsync(string sid, string idicc, string[] DataFields, object userState) {
            if ((this.UpdateSignatoryContractOperationCompleted == null)) {
                this.UpdateSignatoryContractOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSignatoryContractOperationCompleted);
            }
            this.InvokeAsync("UpdateSignatoryContract", new object[] {
                        sid,
                        idicc,
                        DataFields}, this.UpdateSignatoryContractOperationCompleted, userState);
        }
        
        private void OnUpdateSignatoryContractOperationCompleted(object arg) {
            if ((this.UpdateSignatoryContractCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSignatoryContractCompleted(this, new UpdateSignatoryContractCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/IssueCertificates", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IssueCertificates(string sid, string idicc) {
            object[] results = this.Invoke("IssueCertificates", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIssueCertificates(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IssueCertificates", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndIssueCertificates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void IssueCertificatesAsync(string sid, string idicc) {
            this.IssueCertificatesAsync(sid, idicc, null);
        }
        
        public void IssueCertificatesAsync(string sid, string idicc, object userState) {
            if ((this.IssueCertificatesOperationCompleted == null)) {
                this.IssueCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIssueCertificatesOperationCompleted);
            }
            this.InvokeAsync("IssueCertificates", new object[] {
                        sid,
                        idicc}, this.IssueCertificatesOperationCompleted, userState);
        }
        
        private void OnIssueCertificatesOperationCompleted(object arg) {
            if ((this.IssueCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IssueCertificatesCompleted(this, new IssueCertificatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/GetDocumentFormData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDocumentFormData(string sid, string idicc, out string data) {
            object[] results = this.Invoke("GetDocumentFormData", new object[] {
                        sid,
                        idicc});
            data = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDocumentFormData(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentFormData", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndGetDocumentFormData(System.IAsyncResult asyncResult, out string data) {
            object[] results = this.EndInvoke(asyncResult);
            data = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void GetDocumentFormDataAsync(string sid, string idicc) {
            this.GetDocumentFormDataAsync(sid, idicc, null);
        }
        
        public void GetDocumentFormDataAsync(string sid, string idicc, object userState) {
            if ((this.GetDocumentFormDataOperationCompleted == null)) {
                this.GetDocumentFormDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentFormDataOperationCompleted);
            }
            this.InvokeAsync("GetDocumentFormData", new object[] {
                        sid,
                        idicc}, this.GetDocumentFormDataOperationCompleted, userState);
        }
        
        private void OnGetDocumentFormDataOperationCompleted(object arg) {
            if ((this.GetDocumentFormDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDocumentFormDataCompleted(this, new GetDocumentFormDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/GetDocumentPinData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDocumentPinData(string sid, string idicc, out string data) {
            object[] results = this.Invoke("GetDocumentPinData", new object[] {
                        sid,
                        idicc});
            data = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDocumentPinData(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentPinData", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndGetDocumentPinData(System.IAsyncResult asyncResult, out string data) {
            object[] results = this.EndInvoke(asyncResult);
            data = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void GetDocumentPinDataAsync(string sid, string idicc) {
            this.GetDocumentPinDataAsync(sid, idicc, null);
        }
        
        public void GetDocumentPinDataAsync(string sid, string idicc, object userState) {
            if ((this.GetDocumentPinDataOperationCompleted == null)) {
                this.GetDocumentPinDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentPinDataOperationCompleted);
            }
            this.InvokeAsync("GetDocumentPinData", new object[] {
                        sid,
                        idicc}, this.GetDocumentPinDataOperationCompleted, userState);
        }
        
        private void OnGetDocumentPinDataOperationCompleted(object arg) {
            if ((this.GetDocumentPinDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDocumentPinDataCompleted(this, new GetDocumentPinDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkPersSig", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkPersSig(string sid, string idicc, out string sig_cert, out string sig_pin_puk) {
            object[] results = this.Invoke("AsmBkPersSig", new object[] {
                        sid,
                        idicc});
            sig_cert = ((string)(results[1]));
            sig_pin_puk = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkPersSig(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkPersSig", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndAsmBkPersSig(System.IAsyncResult asyncResult, out string sig_cert, out string sig_pin_puk) {
            object[] results = this.EndInvoke(asyncResult);
            sig_cert = ((string)(results[1]));
            sig_pin_puk = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void AsmBkPersSigAsync(string sid, string idicc) {
            this.AsmBkPersSigAsync(sid, idicc, null);
        }
        
        public void AsmBkPersSigAsync(string sid, string idicc, object userState) {
            if ((this.AsmBkPersSigOperationCompleted == null)) {
                this.AsmBkPersSigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkPersSigOperationCompleted);
            }
            this.InvokeAsync("AsmBkPersSig", new object[] {
                        sid,
                        idicc}, this.AsmBkPersSigOperationCompleted, userState);
        }
        
        private void OnAsmBkPersSigOperationCompleted(object arg) {
            if ((this.AsmBkPersSigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkPersSigCompleted(this, new AsmBkPersSigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkAuthenticateDec", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkAuthenticateDec(string sid, string idicc, string RND_ICC, string VK_DEC_SM, string ID_IFD, out string AUTH_IFD_DEC) {
            object[] results = this.Invoke("AsmBkAuthenticateDec", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        VK_DEC_SM,
                        ID_IFD});
            AUTH_IFD_DEC = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkAuthenticateDec(string sid, string idicc, string RND_ICC, string VK_DEC_SM, string ID_IFD, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkAuthenticateDec", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        VK_DEC_SM,
                        ID_IFD}, callback, asyncState);
        }
        
        public bool EndAsmBkAuthenticateDec(System.IAsyncResult asyncResult, out string AUTH_IFD_DEC) {
            object[] results = this.EndInvoke(asyncResult);
            AUTH_IFD_DEC = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void AsmBkAuthenticateDecAsync(string sid, string idicc, string RND_ICC, string VK_DEC_SM, string ID_IFD) {
            this.AsmBkAuthenticateDecAsync(sid, idicc, RND_ICC, VK_DEC_SM, ID_IFD, null);
        }
        
        public void AsmBkAuthenticateDecAsync(string sid, string idicc, string RND_ICC, string VK_DEC_SM, string ID_IFD, object userState) {
            if ((this.AsmBkAuthenticateDecOperationCompleted == null)) {
                this.AsmBkAuthenticateDecOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkAuthenticateDecOperationCompleted);
            }
            this.InvokeAsync("AsmBkAuthenticateDec", new object[] {
                        sid,
                        idicc,
                        RND_ICC,
                        VK_DEC_SM,
                        ID_IFD}, this.AsmBkAuthenticateDecOperationCompleted, userState);
        }
        
        private void OnAsmBkAuthenticateDecOperationCompleted(object arg) {
            if ((this.AsmBkAuthenticateDecCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkAuthenticateDecCompleted(this, new AsmBkAuthenticateDecCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkPersDec", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkPersDec(string sid, string idicc, string AUTH_ICC_DEC, out string dec_cert, out string dec_pin_puk, out string dec_data) {
            object[] results = this.Invoke("AsmBkPersDec", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC});
            dec_cert = ((string)(results[1]));
            dec_pin_puk = ((string)(results[2]));
            dec_data = ((string)(results[3]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkPersDec(string sid, string idicc, string AUTH_ICC_DEC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkPersDec", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC}, callback, asyncState);
        }
        
        public bool EndAsmBkPersDec(System.IAsyncResult asyncResult, out string dec_cert, out string dec_pin_puk, out string dec_data) {
            object[] results = this.EndInvoke(asyncResult);
            dec_cert = ((string)(results[1]));
            dec_pin_puk = ((string)(results[2]));
            dec_data = ((string)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void AsmBkPersDecAsync(string sid, string idicc, string AUTH_ICC_DEC) {
            this.AsmBkPersDecAsync(sid, idicc, AUTH_ICC_DEC, null);
        }
        
        public void AsmBkPersDecAsync(string sid, string idicc, string AUTH_ICC_DEC, object userState) {
            if ((this.AsmBkPersDecOperationCompleted == null)) {
                this.AsmBkPersDecOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkPersDecOperationCompleted);
            }
            this.InvokeAsync("AsmBkPersDec", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC}, this.AsmBkPersDecOperationCompleted, userState);
        }
        
        private void OnAsmBkPersDecOperationCompleted(object arg) {
            if ((this.AsmBkPersDecCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkPersDecCompleted(this, new AsmBkPersDecCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/AsmBkPersDec2", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AsmBkPersDec2(string sid, string idicc, string AUTH_ICC_DEC, out string dec_cert, out string dec_pin_puk, out string dec_data, out string dec_infobox) {
            object[] results = this.Invoke("AsmBkPersDec2", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC});
            dec_cert = ((string)(results[1]));
            dec_pin_puk = ((string)(results[2]));
            dec_data = ((string)(results[3]));
            dec_infobox = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginAsmBkPersDec2(string sid, string idicc, string AUTH_ICC_DEC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AsmBkPersDec2", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC}, callback, asyncState);
        }
        
        public bool EndAsmBkPersDec2(System.IAsyncResult asyncResult, out string dec_cert, out string dec_pin_puk, out string dec_data, out string dec_infobox) {
            object[] results = this.EndInvoke(asyncResult);
            dec_cert = ((string)(results[1]));
            dec_pin_puk = ((string)(results[2]));
            dec_data = ((string)(results[3]));
            dec_infobox = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        public void AsmBkPersDec2Async(string sid, string idicc, string AUTH_ICC_DEC) {
            this.AsmBkPersDec2Async(sid, idicc, AUTH_ICC_DEC, null);
        }
        
        public void AsmBkPersDec2Async(string sid, string idicc, string AUTH_ICC_DEC, object userState) {
            if ((this.AsmBkPersDec2OperationCompleted == null)) {
                this.AsmBkPersDec2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnAsmBkPersDec2OperationCompleted);
            }
            this.InvokeAsync("AsmBkPersDec2", new object[] {
                        sid,
                        idicc,
                        AUTH_ICC_DEC}, this.AsmBkPersDec2OperationCompleted, userState);
        }
        
        private void OnAsmBkPersDec2OperationCompleted(object arg) {
            if ((this.AsmBkPersDec2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AsmBkPersDec2Completed(this, new AsmBkPersDec2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/CardPickupDone", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CardPickupDone(string sid, string idicc) {
            object[] results = this.Invoke("CardPickupDone", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCardPickupDone(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CardPickupDone", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndCardPickupDone(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void CardPickupDoneAsync(string sid, string idicc) {
            this.CardPickupDoneAsync(sid, idicc, null);
        }
        
        public void CardPickupDoneAsync(string sid, string idicc, object userState) {
            if ((this.CardPickupDoneOperationCompleted == null)) {
                this.CardPickupDoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCardPickupDoneOperationCompleted);
            }
            this.InvokeAsync("CardPickupDone", new object[] {
                        sid,
                        idicc}, this.CardPickupDoneOperationCompleted, userState);
        }
        
        private void OnCardPickupDoneOperationCompleted(object arg) {
            if ((this.CardPickupDoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CardPickupDoneCompleted(this, new CardPickupDoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/ArchiveData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ArchiveData(string sid, string idicc, string SigContract) {
            object[] results = this.Invoke("ArchiveData", new object[] {
                        sid,
                        idicc,
                        SigContract});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginArchiveData(string sid, string idicc, string SigContract, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ArchiveData", new object[] {
                        sid,
                        idicc,
                        SigContract}, callback, asyncState);
        }
        
        public bool EndArchiveData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void ArchiveDataAsync(string sid, string idicc, string SigContract) {
            this.ArchiveDataAsync(sid, idicc, SigContract, null);
        }
        
        public void ArchiveDataAsync(string sid, string idicc, string SigContract, object userState) {
            if ((this.ArchiveDataOperationCompleted == null)) {
                this.ArchiveDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnArchiveDataOperationCompleted);
            }
            this.InvokeAsync("ArchiveData", new object[] {
                        sid,
                        idicc,
                        SigContract}, this.ArchiveDataOperationCompleted, userState);
        }
        
        private void OnArchiveDataOperationCompleted(object arg) {
            if ((this.ArchiveDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ArchiveDataCompleted(this, new ArchiveDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/Finalize", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Finalize(string sid, string idicc) {
            object[] results = this.Invoke("Finalize", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginFinalize(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Finalize", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndFinalize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void FinalizeAsync(string sid, string idicc) {
            this.FinalizeAsync(sid, idicc, null);
        }
        
        public void FinalizeAsync(string sid, string idicc, object userState) {
            if ((this.FinalizeOperationCompleted == null)) {
                this.FinalizeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFinalizeOperationCompleted);
            }
            this.InvokeAsync("Finalize", new object[] {
                        sid,
                        idicc}, this.FinalizeOperationCompleted, userState);
        }
        
        private void OnFinalizeOperationCompleted(object arg) {
            if ((this.FinalizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FinalizeCompleted(this, new FinalizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/GetPinState", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetPinState(string sid, string idicc, out bool EncPin, out bool SigPin) {
            object[] results = this.Invoke("GetPinState", new object[] {
                        sid,
                        idicc});
            EncPin = ((bool)(results[1]));
            SigPin = ((bool)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPinState(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPinState", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndGetPinState(System.IAsyncResult asyncResult, out bool EncPin, out bool SigPin) {
            object[] results = this.EndInvoke(asyncResult);
            EncPin = ((bool)(results[1]));
            SigPin = ((bool)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void GetPinStateAsync(string sid, string idicc) {
            this.GetPinStateAsync(sid, idicc, null);
        }
        
        public void GetPinStateAsync(string sid, string idicc, object userState) {
            if ((this.GetPinStateOperationCompleted == null)) {
                this.GetPinStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPinStateOperationCompleted);
            }
            this.InvokeAsync("GetPinState", new object[] {
                        sid,
                        idicc}, this.GetPinStateOperationCompleted, userState);
        }
        
        private void OnGetPinStateOperationCompleted(object arg) {
            if ((this.GetPinStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPinStateCompleted(this, new GetPinStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/SetPinState", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetPinState(string sid, string idicc, bool EncPin, bool SigPin) {
            object[] results = this.Invoke("SetPinState", new object[] {
                        sid,
                        idicc,
                        EncPin,
                        SigPin});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginSetPinState(string sid, string idicc, bool EncPin, bool SigPin, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPinState", new object[] {
                        sid,
                        idicc,
                        EncPin,
                        SigPin}, callback, asyncState);
        }
        
        public bool EndSetPinState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void SetPinStateAsync(string sid, string idicc, bool EncPin, bool SigPin) {
            this.SetPinStateAsync(sid, idicc, EncPin, SigPin, null);
        }
        
        public void SetPinStateAsync(string sid, string idicc, bool EncPin, bool SigPin, object userState) {
            if ((this.SetPinStateOperationCompleted == null)) {
                this.SetPinStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPinStateOperationCompleted);
            }
            this.InvokeAsync("SetPinState", new object[] {
                        sid,
                        idicc,
                        EncPin,
                        SigPin}, this.SetPinStateOperationCompleted, userState);
        }
        
        private void OnSetPinStateOperationCompleted(object arg) {
            if ((this.SetPinStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetPinStateCompleted(this, new SetPinStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/GetActivationState", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetActivationState(string sid, string idicc, out int State) {
            object[] results = this.Invoke("GetActivationState", new object[] {
                        sid,
                        idicc});
            State = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivationState(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationState", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndGetActivationState(System.IAsyncResult asyncResult, out int State) {
            object[] results = this.EndInvoke(asyncResult);
            State = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void GetActivationStateAsync(string sid, string idicc) {
            this.GetActivationStateAsync(sid, idicc, null);
        }
        
        public void GetActivationStateAsync(string sid, string idicc, object userState) {
            if ((this.GetActivationStateOperationCompleted == null)) {
                this.GetActivationStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationStateOperationCompleted);
            }
            this.InvokeAsync("GetActivationState", new object[] {
                        sid,
                        idicc}, this.GetActivationStateOperationCompleted, userState);
        }
        
        private void OnGetActivationStateOperationCompleted(object arg) {
            if ((this.GetActivationStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetActivationStateCompleted(this, new GetActivationStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/SetActivationState", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetActivationState(string sid, string idicc, int State) {
            object[] results = this.Invoke("SetActivationState", new object[] {
                        sid,
                        idicc,
                        State});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginSetActivationState(string sid, string idicc, int State, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetActivationState", new object[] {
                        sid,
                        idicc,
                        State}, callback, asyncState);
        }
        
        public bool EndSetActivationState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void SetActivationStateAsync(string sid, string idicc, int State) {
            this.SetActivationStateAsync(sid, idicc, State, null);
        }
        
        public void SetActivationStateAsync(string sid, string idicc, int State, object userState) {
            if ((this.SetActivationStateOperationCompleted == null)) {
                this.SetActivationStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetActivationStateOperationCompleted);
            }
            this.InvokeAsync("SetActivationState", new object[] {
                        sid,
                        idicc,
                        State}, this.SetActivationStateOperationCompleted, userState);
        }
        
        private void OnSetActivationStateOperationCompleted(object arg) {
            if ((this.SetActivationStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetActivationStateCompleted(this, new SetActivationStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/LoadProductData", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool LoadProductData(string sid, string idicc, out bool OnlyEncCert, out bool ZmrQuery) {
            object[] results = this.Invoke("LoadProductData", new object[] {
                        sid,
                        idicc});
            OnlyEncCert = ((bool)(results[1]));
            ZmrQuery = ((bool)(results[2]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadProductData(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadProductData", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndLoadProductData(System.IAsyncResult asyncResult, out bool OnlyEncCert, out bool ZmrQuery) {
            object[] results = this.EndInvoke(asyncResult);
            OnlyEncCert = ((bool)(results[1]));
            ZmrQuery = ((bool)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void LoadProductDataAsync(string sid, string idicc) {
            this.LoadProductDataAsync(sid, idicc, null);
        }
        
        public void LoadProductDataAsync(string sid, string idicc, object userState) {
            if ((this.LoadProductDataOperationCompleted == null)) {
                this.LoadProductDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadProductDataOperationCompleted);
            }
            this.InvokeAsync("LoadProductData", new object[] {
                        sid,
                        idicc}, this.LoadProductDataOperationCompleted, userState);
        }
        
        private void OnLoadProductDataOperationCompleted(object arg) {
            if ((this.LoadProductDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadProductDataCompleted(this, new LoadProductDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/LoadEncKey", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool LoadEncKey(string sid, string idicc) {
            object[] results = this.Invoke("LoadEncKey", new object[] {
                        sid,
                        idicc});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadEncKey(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadEncKey", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndLoadEncKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void LoadEncKeyAsync(string sid, string idicc) {
            this.LoadEncKeyAsync(sid, idicc, null);
        }
        
        public void LoadEncKeyAsync(string sid, string idicc, object userState) {
            if ((this.LoadEncKeyOperationCompleted == null)) {
                this.LoadEncKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadEncKeyOperationCompleted);
            }
            this.InvokeAsync("LoadEncKey", new object[] {
                        sid,
                        idicc}, this.LoadEncKeyOperationCompleted, userState);
        }
        
        private void OnLoadEncKeyOperationCompleted(object arg) {
            if ((this.LoadEncKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadEncKeyCompleted(this, new LoadEncKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://ca1.solvidor.at:5032/KartenAktivierungHS/IsIdentLinkSet", RequestNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", ResponseNamespace="https://ca1.solvidor.at:5032/KartenAktivierungHS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsIdentLinkSet(string sid, string idicc, out bool IsSet) {
            object[] results = this.Invoke("IsIdentLinkSet", new object[] {
                        sid,
                        idicc});
            IsSet = ((bool)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsIdentLinkSet(string sid, string idicc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsIdentLinkSet", new object[] {
                        sid,
                        idicc}, callback, asyncState);
        }
        
        public bool EndIsIdentLinkSet(System.IAsyncResult asyncResult, out bool IsSet) {
            object[] results = this.EndInvoke(asyncResult);
            IsSet = ((bool)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void IsIdentLinkSetAsync(string sid, string idicc) {
            this.IsIdentLinkSetAsync(sid, idicc, null);
        }
        
        public void IsIdentLinkSetAsync(string sid, string idicc, object userState) {
            if ((this.IsIdentLinkSetOperationCompleted == null)) {
                this.IsIdentLinkSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsIdentLinkSetOperationCompleted);
            }
            this.InvokeAsync("IsIdentLinkSet", new object[] {
                        sid,
                        idicc}, this.IsIdentLinkSetOperationCompleted, userState);
        }
        
        private void OnIsIdentLinkSetOperationCompleted(object arg) {
            if ((this.IsIdentLinkSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsIdentLinkSetCompleted(this, new IsIdentLinkSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
