namespace Ixvatec.Core.ge.rs.services {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WayBillsSoap", Namespace="http://tempuri.org/")]
    public class WayBills : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback what_is_my_ipOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_server_timeOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_service_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback update_service_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_service_usersOperationCompleted;
        
        private System.Threading.SendOrPostCallback chek_service_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_akciz_codesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_typesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_unitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_trans_typesOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_by_numberOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybillsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_buyer_waybillsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybills_exOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_buyer_waybills_exOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_transporter_waybillsOperationCompleted;
        
        private System.Threading.SendOrPostCallback send_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback send_waybil_vdOperationCompleted;
        
        private System.Threading.SendOrPostCallback close_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback close_waybill_vdOperationCompleted;
        
        private System.Threading.SendOrPostCallback ref_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback ref_waybill_vdOperationCompleted;
        
        private System.Threading.SendOrPostCallback del_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirm_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback reject_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_waybill_transporterOperationCompleted;
        
        private System.Threading.SendOrPostCallback send_waybill_transporterOperationCompleted;
        
        private System.Threading.SendOrPostCallback close_waybill_transporterOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_invoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_waybill_tamplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_tamplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_c_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_tamplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback delete_waybill_tamplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_bar_codeOperationCompleted;
        
        private System.Threading.SendOrPostCallback delete_bar_codeOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_bar_codesOperationCompleted;
        
        private System.Threading.SendOrPostCallback save_car_numbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback delete_car_numbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_car_numbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_name_from_tinOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_error_codesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_tin_from_un_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_payer_type_from_un_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback is_vat_payerOperationCompleted;
        
        private System.Threading.SendOrPostCallback is_vat_payer_tinOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_adjusted_waybillsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_adjusted_waybillOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_print_pdfOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_waybill_goods_listOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_buyer_waybilll_goods_listOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public WayBills() {
            this.Url = "https://services.rs.ge/WayBillService/WayBillService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event what_is_my_ipCompletedEventHandler what_is_my_ipCompleted;
        
        public event get_server_timeCompletedEventHandler get_server_timeCompleted;
        
        public event create_service_userCompletedEventHandler create_service_userCompleted;
        
        public event update_service_userCompletedEventHandler update_service_userCompleted;
        
        public event get_service_usersCompletedEventHandler get_service_usersCompleted;
        
        public event chek_service_userCompletedEventHandler chek_service_userCompleted;
        
        public event get_akciz_codesCompletedEventHandler get_akciz_codesCompleted;
        
        public event get_waybill_typesCompletedEventHandler get_waybill_typesCompleted;
        
        public event get_waybill_unitsCompletedEventHandler get_waybill_unitsCompleted;
        
        public event get_trans_typesCompletedEventHandler get_trans_typesCompleted;
        
        public event save_waybillCompletedEventHandler save_waybillCompleted;
        
        public event get_waybillCompletedEventHandler get_waybillCompleted;
        
        public event get_waybill_by_numberCompletedEventHandler get_waybill_by_numberCompleted;
        
        public event get_waybillsCompletedEventHandler get_waybillsCompleted;
        
        public event get_buyer_waybillsCompletedEventHandler get_buyer_waybillsCompleted;
        
        public event get_waybills_exCompletedEventHandler get_waybills_exCompleted;
        
        public event get_buyer_waybills_exCompletedEventHandler get_buyer_waybills_exCompleted;
        
        public event get_transporter_waybillsCompletedEventHandler get_transporter_waybillsCompleted;
        
        public event send_waybillCompletedEventHandler send_waybillCompleted;
        
        public event send_waybil_vdCompletedEventHandler send_waybil_vdCompleted;
        
        public event close_waybillCompletedEventHandler close_waybillCompleted;
        
        public event close_waybill_vdCompletedEventHandler close_waybill_vdCompleted;
        
        public event ref_waybillCompletedEventHandler ref_waybillCompleted;
        
        public event ref_waybill_vdCompletedEventHandler ref_waybill_vdCompleted;
        
        public event del_waybillCompletedEventHandler del_waybillCompleted;
        
        public event confirm_waybillCompletedEventHandler confirm_waybillCompleted;
        
        public event reject_waybillCompletedEventHandler reject_waybillCompleted;
        
        public event save_waybill_transporterCompletedEventHandler save_waybill_transporterCompleted;
        
        public event send_waybill_transporterCompletedEventHandler send_waybill_transporterCompleted;
        
        public event close_waybill_transporterCompletedEventHandler close_waybill_transporterCompleted;
        
        public event save_invoiceCompletedEventHandler save_invoiceCompleted;
        
        public event save_waybill_tamplateCompletedEventHandler save_waybill_tamplateCompleted;
        
        public event get_waybill_tamplatesCompletedEventHandler get_waybill_tamplatesCompleted;
        
        public event get_c_waybillCompletedEventHandler get_c_waybillCompleted;
        
        public event get_waybill_tamplateCompletedEventHandler get_waybill_tamplateCompleted;
        
        public event delete_waybill_tamplateCompletedEventHandler delete_waybill_tamplateCompleted;
        
        public event save_bar_codeCompletedEventHandler save_bar_codeCompleted;
        
        public event delete_bar_codeCompletedEventHandler delete_bar_codeCompleted;
        
        public event get_bar_codesCompletedEventHandler get_bar_codesCompleted;
        
        public event save_car_numbersCompletedEventHandler save_car_numbersCompleted;
        
        public event delete_car_numbersCompletedEventHandler delete_car_numbersCompleted;
        
        public event get_car_numbersCompletedEventHandler get_car_numbersCompleted;
        
        public event get_name_from_tinCompletedEventHandler get_name_from_tinCompleted;
        
        public event get_error_codesCompletedEventHandler get_error_codesCompleted;
        
        public event get_tin_from_un_idCompletedEventHandler get_tin_from_un_idCompleted;
        
        public event get_payer_type_from_un_idCompletedEventHandler get_payer_type_from_un_idCompleted;
        
        public event is_vat_payerCompletedEventHandler is_vat_payerCompleted;
        
        public event is_vat_payer_tinCompletedEventHandler is_vat_payer_tinCompleted;
        
        public event get_adjusted_waybillsCompletedEventHandler get_adjusted_waybillsCompleted;
        
        public event get_adjusted_waybillCompletedEventHandler get_adjusted_waybillCompleted;
        
        public event get_print_pdfCompletedEventHandler get_print_pdfCompleted;
        
        public event get_waybill_goods_listCompletedEventHandler get_waybill_goods_listCompleted;
        
        public event get_buyer_waybilll_goods_listCompletedEventHandler get_buyer_waybilll_goods_listCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/what_is_my_ip", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string what_is_my_ip() {
            object[] results = this.Invoke("what_is_my_ip", new object[0]);
            return ((string)(results[0]));
        }
        
        public void what_is_my_ipAsync() {
            this.what_is_my_ipAsync(null);
        }
        
        public void what_is_my_ipAsync(object userState) {
            if ((this.what_is_my_ipOperationCompleted == null)) {
                this.what_is_my_ipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onwhat_is_my_ipOperationCompleted);
            }
            this.InvokeAsync("what_is_my_ip", new object[0], this.what_is_my_ipOperationCompleted, userState);
        }
        
        private void Onwhat_is_my_ipOperationCompleted(object arg) {
            if ((this.what_is_my_ipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.what_is_my_ipCompleted(this, new what_is_my_ipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_server_time", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string get_server_time() {
            object[] results = this.Invoke("get_server_time", new object[0]);
            return ((string)(results[0]));
        }
        
        public void get_server_timeAsync() {
            this.get_server_timeAsync(null);
        }
        
        public void get_server_timeAsync(object userState) {
            if ((this.get_server_timeOperationCompleted == null)) {
                this.get_server_timeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_server_timeOperationCompleted);
            }
            this.InvokeAsync("get_server_time", new object[0], this.get_server_timeOperationCompleted, userState);
        }
        
        private void Onget_server_timeOperationCompleted(object arg) {
            if ((this.get_server_timeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_server_timeCompleted(this, new get_server_timeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/create_service_user", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool create_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            object[] results = this.Invoke("create_service_user", new object[] {
                        user_name,
                        user_password,
                        ip,
                        name,
                        su,
                        sp});
            return ((bool)(results[0]));
        }
        
        public void create_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp) {
            this.create_service_userAsync(user_name, user_password, ip, name, su, sp, null);
        }
        
        public void create_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp, object userState) {
            if ((this.create_service_userOperationCompleted == null)) {
                this.create_service_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_service_userOperationCompleted);
            }
            this.InvokeAsync("create_service_user", new object[] {
                        user_name,
                        user_password,
                        ip,
                        name,
                        su,
                        sp}, this.create_service_userOperationCompleted, userState);
        }
        
        private void Oncreate_service_userOperationCompleted(object arg) {
            if ((this.create_service_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_service_userCompleted(this, new create_service_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/update_service_user", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool update_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            object[] results = this.Invoke("update_service_user", new object[] {
                        user_name,
                        user_password,
                        ip,
                        name,
                        su,
                        sp});
            return ((bool)(results[0]));
        }
        
        public void update_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp) {
            this.update_service_userAsync(user_name, user_password, ip, name, su, sp, null);
        }
        
        public void update_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp, object userState) {
            if ((this.update_service_userOperationCompleted == null)) {
                this.update_service_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Onupdate_service_userOperationCompleted);
            }
            this.InvokeAsync("update_service_user", new object[] {
                        user_name,
                        user_password,
                        ip,
                        name,
                        su,
                        sp}, this.update_service_userOperationCompleted, userState);
        }
        
        private void Onupdate_service_userOperationCompleted(object arg) {
            if ((this.update_service_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.update_service_userCompleted(this, new update_service_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_service_users", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_service_users(string user_name, string user_password) {
            object[] results = this.Invoke("get_service_users", new object[] {
                        user_name,
                        user_password});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_service_usersAsync(string user_name, string user_password) {
            this.get_service_usersAsync(user_name, user_password, null);
        }
        
        public void get_service_usersAsync(string user_name, string user_password, object userState) {
            if ((this.get_service_usersOperationCompleted == null)) {
                this.get_service_usersOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_service_usersOperationCompleted);
            }
            this.InvokeAsync("get_service_users", new object[] {
                        user_name,
                        user_password}, this.get_service_usersOperationCompleted, userState);
        }
        
        private void Onget_service_usersOperationCompleted(object arg) {
            if ((this.get_service_usersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_service_usersCompleted(this, new get_service_usersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/chek_service_user", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool chek_service_user(string su, string sp, out int un_id, out int s_user_id) {
            object[] results = this.Invoke("chek_service_user", new object[] {
                        su,
                        sp});
            un_id = ((int)(results[1]));
            s_user_id = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void chek_service_userAsync(string su, string sp) {
            this.chek_service_userAsync(su, sp, null);
        }
        
        public void chek_service_userAsync(string su, string sp, object userState) {
            if ((this.chek_service_userOperationCompleted == null)) {
                this.chek_service_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Onchek_service_userOperationCompleted);
            }
            this.InvokeAsync("chek_service_user", new object[] {
                        su,
                        sp}, this.chek_service_userOperationCompleted, userState);
        }
        
        private void Onchek_service_userOperationCompleted(object arg) {
            if ((this.chek_service_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.chek_service_userCompleted(this, new chek_service_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_akciz_codes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_akciz_codes(string su, string sp, string s_text) {
            object[] results = this.Invoke("get_akciz_codes", new object[] {
                        su,
                        sp,
                        s_text});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_akciz_codesAsync(string su, string sp, string s_text) {
            this.get_akciz_codesAsync(su, sp, s_text, null);
        }
        
        public void get_akciz_codesAsync(string su, string sp, string s_text, object userState) {
            if ((this.get_akciz_codesOperationCompleted == null)) {
                this.get_akciz_codesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_akciz_codesOperationCompleted);
            }
            this.InvokeAsync("get_akciz_codes", new object[] {
                        su,
                        sp,
                        s_text}, this.get_akciz_codesOperationCompleted, userState);
        }
        
        private void Onget_akciz_codesOperationCompleted(object arg) {
            if ((this.get_akciz_codesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_akciz_codesCompleted(this, new get_akciz_codesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_types", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybill_types(string su, string sp) {
            object[] results = this.Invoke("get_waybill_types", new object[] {
                        su,
                        sp});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybill_typesAsync(string su, string sp) {
            this.get_waybill_typesAsync(su, sp, null);
        }
        
        public void get_waybill_typesAsync(string su, string sp, object userState) {
            if ((this.get_waybill_typesOperationCompleted == null)) {
                this.get_waybill_typesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_typesOperationCompleted);
            }
            this.InvokeAsync("get_waybill_types", new object[] {
                        su,
                        sp}, this.get_waybill_typesOperationCompleted, userState);
        }
        
        private void Onget_waybill_typesOperationCompleted(object arg) {
            if ((this.get_waybill_typesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_typesCompleted(this, new get_waybill_typesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_units", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybill_units(string su, string sp) {
            object[] results = this.Invoke("get_waybill_units", new object[] {
                        su,
                        sp});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybill_unitsAsync(string su, string sp) {
            this.get_waybill_unitsAsync(su, sp, null);
        }
        
        public void get_waybill_unitsAsync(string su, string sp, object userState) {
            if ((this.get_waybill_unitsOperationCompleted == null)) {
                this.get_waybill_unitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_unitsOperationCompleted);
            }
            this.InvokeAsync("get_waybill_units", new object[] {
                        su,
                        sp}, this.get_waybill_unitsOperationCompleted, userState);
        }
        
        private void Onget_waybill_unitsOperationCompleted(object arg) {
            if ((this.get_waybill_unitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_unitsCompleted(this, new get_waybill_unitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_trans_types", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_trans_types(string su, string sp) {
            object[] results = this.Invoke("get_trans_types", new object[] {
                        su,
                        sp});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_trans_typesAsync(string su, string sp) {
            this.get_trans_typesAsync(su, sp, null);
        }
        
        public void get_trans_typesAsync(string su, string sp, object userState) {
            if ((this.get_trans_typesOperationCompleted == null)) {
                this.get_trans_typesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_trans_typesOperationCompleted);
            }
            this.InvokeAsync("get_trans_types", new object[] {
                        su,
                        sp}, this.get_trans_typesOperationCompleted, userState);
        }
        
        private void Onget_trans_typesOperationCompleted(object arg) {
            if ((this.get_trans_typesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_trans_typesCompleted(this, new get_trans_typesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode save_waybill(string su, string sp, System.Xml.XmlNode waybill) {
            object[] results = this.Invoke("save_waybill", new object[] {
                        su,
                        sp,
                        waybill});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void save_waybillAsync(string su, string sp, System.Xml.XmlNode waybill) {
            this.save_waybillAsync(su, sp, waybill, null);
        }
        
        public void save_waybillAsync(string su, string sp, System.Xml.XmlNode waybill, object userState) {
            if ((this.save_waybillOperationCompleted == null)) {
                this.save_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_waybillOperationCompleted);
            }
            this.InvokeAsync("save_waybill", new object[] {
                        su,
                        sp,
                        waybill}, this.save_waybillOperationCompleted, userState);
        }
        
        private void Onsave_waybillOperationCompleted(object arg) {
            if ((this.save_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_waybillCompleted(this, new save_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("get_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybillAsync(string su, string sp, int waybill_id) {
            this.get_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void get_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.get_waybillOperationCompleted == null)) {
                this.get_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybillOperationCompleted);
            }
            this.InvokeAsync("get_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.get_waybillOperationCompleted, userState);
        }
        
        private void Onget_waybillOperationCompleted(object arg) {
            if ((this.get_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybillCompleted(this, new get_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_by_number", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybill_by_number(string su, string sp, string waybill_number) {
            object[] results = this.Invoke("get_waybill_by_number", new object[] {
                        su,
                        sp,
                        waybill_number});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybill_by_numberAsync(string su, string sp, string waybill_number) {
            this.get_waybill_by_numberAsync(su, sp, waybill_number, null);
        }
        
        public void get_waybill_by_numberAsync(string su, string sp, string waybill_number, object userState) {
            if ((this.get_waybill_by_numberOperationCompleted == null)) {
                this.get_waybill_by_numberOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_by_numberOperationCompleted);
            }
            this.InvokeAsync("get_waybill_by_number", new object[] {
                        su,
                        sp,
                        waybill_number}, this.get_waybill_by_numberOperationCompleted, userState);
        }
        
        private void Onget_waybill_by_numberOperationCompleted(object arg) {
            if ((this.get_waybill_by_numberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_by_numberCompleted(this, new get_waybill_by_numberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybills", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybills(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            object[] results = this.Invoke("get_waybills", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybillsAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            this.get_waybillsAsync(su, sp, itypes, buyer_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, null);
        }
        
        public void get_waybillsAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, object userState) {
            if ((this.get_waybillsOperationCompleted == null)) {
                this.get_waybillsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybillsOperationCompleted);
            }
            this.InvokeAsync("get_waybills", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment}, this.get_waybillsOperationCompleted, userState);
        }
        
        private void Onget_waybillsOperationCompleted(object arg) {
            if ((this.get_waybillsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybillsCompleted(this, new get_waybillsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_buyer_waybills", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_buyer_waybills(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            object[] results = this.Invoke("get_buyer_waybills", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_buyer_waybillsAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            this.get_buyer_waybillsAsync(su, sp, itypes, seller_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, null);
        }
        
        public void get_buyer_waybillsAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, object userState) {
            if ((this.get_buyer_waybillsOperationCompleted == null)) {
                this.get_buyer_waybillsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_buyer_waybillsOperationCompleted);
            }
            this.InvokeAsync("get_buyer_waybills", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment}, this.get_buyer_waybillsOperationCompleted, userState);
        }
        
        private void Onget_buyer_waybillsOperationCompleted(object arg) {
            if ((this.get_buyer_waybillsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_buyer_waybillsCompleted(this, new get_buyer_waybillsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybills_ex", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybills_ex(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> is_confirmed) {
            object[] results = this.Invoke("get_waybills_ex", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybills_exAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            this.get_waybills_exAsync(su, sp, itypes, buyer_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, is_confirmed, null);
        }
        
        public void get_waybills_exAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed, object userState) {
            if ((this.get_waybills_exOperationCompleted == null)) {
                this.get_waybills_exOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybills_exOperationCompleted);
            }
            this.InvokeAsync("get_waybills_ex", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed}, this.get_waybills_exOperationCompleted, userState);
        }
        
        private void Onget_waybills_exOperationCompleted(object arg) {
            if ((this.get_waybills_exCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybills_exCompleted(this, new get_waybills_exCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_buyer_waybills_ex", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_buyer_waybills_ex(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> is_confirmed) {
            object[] results = this.Invoke("get_buyer_waybills_ex", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_buyer_waybills_exAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            this.get_buyer_waybills_exAsync(su, sp, itypes, seller_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, is_confirmed, null);
        }
        
        public void get_buyer_waybills_exAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed, object userState) {
            if ((this.get_buyer_waybills_exOperationCompleted == null)) {
                this.get_buyer_waybills_exOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_buyer_waybills_exOperationCompleted);
            }
            this.InvokeAsync("get_buyer_waybills_ex", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed}, this.get_buyer_waybills_exOperationCompleted, userState);
        }
        
        private void Onget_buyer_waybills_exOperationCompleted(object arg) {
            if ((this.get_buyer_waybills_exCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_buyer_waybills_exCompleted(this, new get_buyer_waybills_exCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_transporter_waybills", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_transporter_waybills(string su, string sp, string buyer_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> is_confirmed) {
            object[] results = this.Invoke("get_transporter_waybills", new object[] {
                        su,
                        sp,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_transporter_waybillsAsync(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            this.get_transporter_waybillsAsync(su, sp, buyer_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, is_confirmed, null);
        }
        
        public void get_transporter_waybillsAsync(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed, object userState) {
            if ((this.get_transporter_waybillsOperationCompleted == null)) {
                this.get_transporter_waybillsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_transporter_waybillsOperationCompleted);
            }
            this.InvokeAsync("get_transporter_waybills", new object[] {
                        su,
                        sp,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment,
                        is_confirmed}, this.get_transporter_waybillsOperationCompleted, userState);
        }
        
        private void Onget_transporter_waybillsOperationCompleted(object arg) {
            if ((this.get_transporter_waybillsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_transporter_waybillsCompleted(this, new get_transporter_waybillsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/send_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string send_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("send_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((string)(results[0]));
        }
        
        public void send_waybillAsync(string su, string sp, int waybill_id) {
            this.send_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void send_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.send_waybillOperationCompleted == null)) {
                this.send_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsend_waybillOperationCompleted);
            }
            this.InvokeAsync("send_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.send_waybillOperationCompleted, userState);
        }
        
        private void Onsend_waybillOperationCompleted(object arg) {
            if ((this.send_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.send_waybillCompleted(this, new send_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/send_waybil_vd", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string send_waybil_vd(string su, string sp, System.DateTime begin_date, int waybill_id) {
            object[] results = this.Invoke("send_waybil_vd", new object[] {
                        su,
                        sp,
                        begin_date,
                        waybill_id});
            return ((string)(results[0]));
        }
        
        public void send_waybil_vdAsync(string su, string sp, System.DateTime begin_date, int waybill_id) {
            this.send_waybil_vdAsync(su, sp, begin_date, waybill_id, null);
        }
        
        public void send_waybil_vdAsync(string su, string sp, System.DateTime begin_date, int waybill_id, object userState) {
            if ((this.send_waybil_vdOperationCompleted == null)) {
                this.send_waybil_vdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsend_waybil_vdOperationCompleted);
            }
            this.InvokeAsync("send_waybil_vd", new object[] {
                        su,
                        sp,
                        begin_date,
                        waybill_id}, this.send_waybil_vdOperationCompleted, userState);
        }
        
        private void Onsend_waybil_vdOperationCompleted(object arg) {
            if ((this.send_waybil_vdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.send_waybil_vdCompleted(this, new send_waybil_vdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/close_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int close_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("close_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((int)(results[0]));
        }
        
        public void close_waybillAsync(string su, string sp, int waybill_id) {
            this.close_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void close_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.close_waybillOperationCompleted == null)) {
                this.close_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onclose_waybillOperationCompleted);
            }
            this.InvokeAsync("close_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.close_waybillOperationCompleted, userState);
        }
        
        private void Onclose_waybillOperationCompleted(object arg) {
            if ((this.close_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.close_waybillCompleted(this, new close_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/close_waybill_vd", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int close_waybill_vd(string su, string sp, System.DateTime delivery_date, int waybill_id) {
            object[] results = this.Invoke("close_waybill_vd", new object[] {
                        su,
                        sp,
                        delivery_date,
                        waybill_id});
            return ((int)(results[0]));
        }
        
        public void close_waybill_vdAsync(string su, string sp, System.DateTime delivery_date, int waybill_id) {
            this.close_waybill_vdAsync(su, sp, delivery_date, waybill_id, null);
        }
        
        public void close_waybill_vdAsync(string su, string sp, System.DateTime delivery_date, int waybill_id, object userState) {
            if ((this.close_waybill_vdOperationCompleted == null)) {
                this.close_waybill_vdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onclose_waybill_vdOperationCompleted);
            }
            this.InvokeAsync("close_waybill_vd", new object[] {
                        su,
                        sp,
                        delivery_date,
                        waybill_id}, this.close_waybill_vdOperationCompleted, userState);
        }
        
        private void Onclose_waybill_vdOperationCompleted(object arg) {
            if ((this.close_waybill_vdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.close_waybill_vdCompleted(this, new close_waybill_vdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ref_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ref_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("ref_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((int)(results[0]));
        }
        
        public void ref_waybillAsync(string su, string sp, int waybill_id) {
            this.ref_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void ref_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.ref_waybillOperationCompleted == null)) {
                this.ref_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onref_waybillOperationCompleted);
            }
            this.InvokeAsync("ref_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.ref_waybillOperationCompleted, userState);
        }
        
        private void Onref_waybillOperationCompleted(object arg) {
            if ((this.ref_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ref_waybillCompleted(this, new ref_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ref_waybill_vd", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ref_waybill_vd(string su, string sp, int waybill_id, string comment) {
            object[] results = this.Invoke("ref_waybill_vd", new object[] {
                        su,
                        sp,
                        waybill_id,
                        comment});
            return ((int)(results[0]));
        }
        
        public void ref_waybill_vdAsync(string su, string sp, int waybill_id, string comment) {
            this.ref_waybill_vdAsync(su, sp, waybill_id, comment, null);
        }
        
        public void ref_waybill_vdAsync(string su, string sp, int waybill_id, string comment, object userState) {
            if ((this.ref_waybill_vdOperationCompleted == null)) {
                this.ref_waybill_vdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onref_waybill_vdOperationCompleted);
            }
            this.InvokeAsync("ref_waybill_vd", new object[] {
                        su,
                        sp,
                        waybill_id,
                        comment}, this.ref_waybill_vdOperationCompleted, userState);
        }
        
        private void Onref_waybill_vdOperationCompleted(object arg) {
            if ((this.ref_waybill_vdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ref_waybill_vdCompleted(this, new ref_waybill_vdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/del_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int del_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("del_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((int)(results[0]));
        }
        
        public void del_waybillAsync(string su, string sp, int waybill_id) {
            this.del_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void del_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.del_waybillOperationCompleted == null)) {
                this.del_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Ondel_waybillOperationCompleted);
            }
            this.InvokeAsync("del_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.del_waybillOperationCompleted, userState);
        }
        
        private void Ondel_waybillOperationCompleted(object arg) {
            if ((this.del_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.del_waybillCompleted(this, new del_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/confirm_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool confirm_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("confirm_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((bool)(results[0]));
        }
        
        public void confirm_waybillAsync(string su, string sp, int waybill_id) {
            this.confirm_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void confirm_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.confirm_waybillOperationCompleted == null)) {
                this.confirm_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onconfirm_waybillOperationCompleted);
            }
            this.InvokeAsync("confirm_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.confirm_waybillOperationCompleted, userState);
        }
        
        private void Onconfirm_waybillOperationCompleted(object arg) {
            if ((this.confirm_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirm_waybillCompleted(this, new confirm_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/reject_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool reject_waybill(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("reject_waybill", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((bool)(results[0]));
        }
        
        public void reject_waybillAsync(string su, string sp, int waybill_id) {
            this.reject_waybillAsync(su, sp, waybill_id, null);
        }
        
        public void reject_waybillAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.reject_waybillOperationCompleted == null)) {
                this.reject_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onreject_waybillOperationCompleted);
            }
            this.InvokeAsync("reject_waybill", new object[] {
                        su,
                        sp,
                        waybill_id}, this.reject_waybillOperationCompleted, userState);
        }
        
        private void Onreject_waybillOperationCompleted(object arg) {
            if ((this.reject_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.reject_waybillCompleted(this, new reject_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_waybill_transporter", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int save_waybill_transporter(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info) {
            object[] results = this.Invoke("save_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        car_number,
                        driver_tin,
                        chek_driver_tin,
                        driver_name,
                        trans_id,
                        trans_txt,
                        reception_info,
                        receiver_info});
            return ((int)(results[0]));
        }
        
        public void save_waybill_transporterAsync(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info) {
            this.save_waybill_transporterAsync(su, sp, waybill_id, car_number, driver_tin, chek_driver_tin, driver_name, trans_id, trans_txt, reception_info, receiver_info, null);
        }
        
        public void save_waybill_transporterAsync(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info, object userState) {
            if ((this.save_waybill_transporterOperationCompleted == null)) {
                this.save_waybill_transporterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_waybill_transporterOperationCompleted);
            }
            this.InvokeAsync("save_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        car_number,
                        driver_tin,
                        chek_driver_tin,
                        driver_name,
                        trans_id,
                        trans_txt,
                        reception_info,
                        receiver_info}, this.save_waybill_transporterOperationCompleted, userState);
        }
        
        private void Onsave_waybill_transporterOperationCompleted(object arg) {
            if ((this.save_waybill_transporterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_waybill_transporterCompleted(this, new save_waybill_transporterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/send_waybill_transporter", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int send_waybill_transporter(string su, string sp, int waybill_id, System.DateTime begin_date, out string waybill_number) {
            object[] results = this.Invoke("send_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        begin_date});
            waybill_number = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void send_waybill_transporterAsync(string su, string sp, int waybill_id, System.DateTime begin_date) {
            this.send_waybill_transporterAsync(su, sp, waybill_id, begin_date, null);
        }
        
        public void send_waybill_transporterAsync(string su, string sp, int waybill_id, System.DateTime begin_date, object userState) {
            if ((this.send_waybill_transporterOperationCompleted == null)) {
                this.send_waybill_transporterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsend_waybill_transporterOperationCompleted);
            }
            this.InvokeAsync("send_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        begin_date}, this.send_waybill_transporterOperationCompleted, userState);
        }
        
        private void Onsend_waybill_transporterOperationCompleted(object arg) {
            if ((this.send_waybill_transporterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.send_waybill_transporterCompleted(this, new send_waybill_transporterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/close_waybill_transporter", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int close_waybill_transporter(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date) {
            object[] results = this.Invoke("close_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        reception_info,
                        receiver_info,
                        delivery_date});
            return ((int)(results[0]));
        }
        
        public void close_waybill_transporterAsync(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date) {
            this.close_waybill_transporterAsync(su, sp, waybill_id, reception_info, receiver_info, delivery_date, null);
        }
        
        public void close_waybill_transporterAsync(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date, object userState) {
            if ((this.close_waybill_transporterOperationCompleted == null)) {
                this.close_waybill_transporterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onclose_waybill_transporterOperationCompleted);
            }
            this.InvokeAsync("close_waybill_transporter", new object[] {
                        su,
                        sp,
                        waybill_id,
                        reception_info,
                        receiver_info,
                        delivery_date}, this.close_waybill_transporterOperationCompleted, userState);
        }
        
        private void Onclose_waybill_transporterOperationCompleted(object arg) {
            if ((this.close_waybill_transporterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.close_waybill_transporterCompleted(this, new close_waybill_transporterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_invoice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int save_invoice(string su, string sp, int waybill_id, int in_inv_id, out int out_inv_id) {
            object[] results = this.Invoke("save_invoice", new object[] {
                        su,
                        sp,
                        waybill_id,
                        in_inv_id});
            out_inv_id = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        public void save_invoiceAsync(string su, string sp, int waybill_id, int in_inv_id) {
            this.save_invoiceAsync(su, sp, waybill_id, in_inv_id, null);
        }
        
        public void save_invoiceAsync(string su, string sp, int waybill_id, int in_inv_id, object userState) {
            if ((this.save_invoiceOperationCompleted == null)) {
                this.save_invoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_invoiceOperationCompleted);
            }
            this.InvokeAsync("save_invoice", new object[] {
                        su,
                        sp,
                        waybill_id,
                        in_inv_id}, this.save_invoiceOperationCompleted, userState);
        }
        
        private void Onsave_invoiceOperationCompleted(object arg) {
            if ((this.save_invoiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_invoiceCompleted(this, new save_invoiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_waybill_tamplate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int save_waybill_tamplate(string su, string sp, string v_name, System.Xml.XmlNode waybill) {
            object[] results = this.Invoke("save_waybill_tamplate", new object[] {
                        su,
                        sp,
                        v_name,
                        waybill});
            return ((int)(results[0]));
        }
        
        public void save_waybill_tamplateAsync(string su, string sp, string v_name, System.Xml.XmlNode waybill) {
            this.save_waybill_tamplateAsync(su, sp, v_name, waybill, null);
        }
        
        public void save_waybill_tamplateAsync(string su, string sp, string v_name, System.Xml.XmlNode waybill, object userState) {
            if ((this.save_waybill_tamplateOperationCompleted == null)) {
                this.save_waybill_tamplateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_waybill_tamplateOperationCompleted);
            }
            this.InvokeAsync("save_waybill_tamplate", new object[] {
                        su,
                        sp,
                        v_name,
                        waybill}, this.save_waybill_tamplateOperationCompleted, userState);
        }
        
        private void Onsave_waybill_tamplateOperationCompleted(object arg) {
            if ((this.save_waybill_tamplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_waybill_tamplateCompleted(this, new save_waybill_tamplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_tamplates", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_waybill_tamplates(string su, string sp, out System.Xml.XmlNode waybill_tamplates) {
            object[] results = this.Invoke("get_waybill_tamplates", new object[] {
                        su,
                        sp});
            waybill_tamplates = ((System.Xml.XmlNode)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_waybill_tamplatesAsync(string su, string sp) {
            this.get_waybill_tamplatesAsync(su, sp, null);
        }
        
        public void get_waybill_tamplatesAsync(string su, string sp, object userState) {
            if ((this.get_waybill_tamplatesOperationCompleted == null)) {
                this.get_waybill_tamplatesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_tamplatesOperationCompleted);
            }
            this.InvokeAsync("get_waybill_tamplates", new object[] {
                        su,
                        sp}, this.get_waybill_tamplatesOperationCompleted, userState);
        }
        
        private void Onget_waybill_tamplatesOperationCompleted(object arg) {
            if ((this.get_waybill_tamplatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_tamplatesCompleted(this, new get_waybill_tamplatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_c_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_c_waybill(string su, string sp, System.DateTime s_dt, System.DateTime e_dt, out System.Xml.XmlNode waybill_tamplates) {
            object[] results = this.Invoke("get_c_waybill", new object[] {
                        su,
                        sp,
                        s_dt,
                        e_dt});
            waybill_tamplates = ((System.Xml.XmlNode)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_c_waybillAsync(string su, string sp, System.DateTime s_dt, System.DateTime e_dt) {
            this.get_c_waybillAsync(su, sp, s_dt, e_dt, null);
        }
        
        public void get_c_waybillAsync(string su, string sp, System.DateTime s_dt, System.DateTime e_dt, object userState) {
            if ((this.get_c_waybillOperationCompleted == null)) {
                this.get_c_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_c_waybillOperationCompleted);
            }
            this.InvokeAsync("get_c_waybill", new object[] {
                        su,
                        sp,
                        s_dt,
                        e_dt}, this.get_c_waybillOperationCompleted, userState);
        }
        
        private void Onget_c_waybillOperationCompleted(object arg) {
            if ((this.get_c_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_c_waybillCompleted(this, new get_c_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_tamplate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_waybill_tamplate(string su, string sp, int id, out System.Xml.XmlNode waybill_tamplate) {
            object[] results = this.Invoke("get_waybill_tamplate", new object[] {
                        su,
                        sp,
                        id});
            waybill_tamplate = ((System.Xml.XmlNode)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_waybill_tamplateAsync(string su, string sp, int id) {
            this.get_waybill_tamplateAsync(su, sp, id, null);
        }
        
        public void get_waybill_tamplateAsync(string su, string sp, int id, object userState) {
            if ((this.get_waybill_tamplateOperationCompleted == null)) {
                this.get_waybill_tamplateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_tamplateOperationCompleted);
            }
            this.InvokeAsync("get_waybill_tamplate", new object[] {
                        su,
                        sp,
                        id}, this.get_waybill_tamplateOperationCompleted, userState);
        }
        
        private void Onget_waybill_tamplateOperationCompleted(object arg) {
            if ((this.get_waybill_tamplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_tamplateCompleted(this, new get_waybill_tamplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/delete_waybill_tamplate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int delete_waybill_tamplate(string su, string sp, int id) {
            object[] results = this.Invoke("delete_waybill_tamplate", new object[] {
                        su,
                        sp,
                        id});
            return ((int)(results[0]));
        }
        
        public void delete_waybill_tamplateAsync(string su, string sp, int id) {
            this.delete_waybill_tamplateAsync(su, sp, id, null);
        }
        
        public void delete_waybill_tamplateAsync(string su, string sp, int id, object userState) {
            if ((this.delete_waybill_tamplateOperationCompleted == null)) {
                this.delete_waybill_tamplateOperationCompleted = new System.Threading.SendOrPostCallback(this.Ondelete_waybill_tamplateOperationCompleted);
            }
            this.InvokeAsync("delete_waybill_tamplate", new object[] {
                        su,
                        sp,
                        id}, this.delete_waybill_tamplateOperationCompleted, userState);
        }
        
        private void Ondelete_waybill_tamplateOperationCompleted(object arg) {
            if ((this.delete_waybill_tamplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delete_waybill_tamplateCompleted(this, new delete_waybill_tamplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_bar_code", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int save_bar_code(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            object[] results = this.Invoke("save_bar_code", new object[] {
                        su,
                        sp,
                        bar_code,
                        goods_name,
                        unit_id,
                        unit_txt,
                        a_id});
            return ((int)(results[0]));
        }
        
        public void save_bar_codeAsync(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            this.save_bar_codeAsync(su, sp, bar_code, goods_name, unit_id, unit_txt, a_id, null);
        }
        
        public void save_bar_codeAsync(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id, object userState) {
            if ((this.save_bar_codeOperationCompleted == null)) {
                this.save_bar_codeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_bar_codeOperationCompleted);
            }
            this.InvokeAsync("save_bar_code", new object[] {
                        su,
                        sp,
                        bar_code,
                        goods_name,
                        unit_id,
                        unit_txt,
                        a_id}, this.save_bar_codeOperationCompleted, userState);
        }
        
        private void Onsave_bar_codeOperationCompleted(object arg) {
            if ((this.save_bar_codeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_bar_codeCompleted(this, new save_bar_codeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/delete_bar_code", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int delete_bar_code(string su, string sp, string bar_code) {
            object[] results = this.Invoke("delete_bar_code", new object[] {
                        su,
                        sp,
                        bar_code});
            return ((int)(results[0]));
        }
        
        public void delete_bar_codeAsync(string su, string sp, string bar_code) {
            this.delete_bar_codeAsync(su, sp, bar_code, null);
        }
        
        public void delete_bar_codeAsync(string su, string sp, string bar_code, object userState) {
            if ((this.delete_bar_codeOperationCompleted == null)) {
                this.delete_bar_codeOperationCompleted = new System.Threading.SendOrPostCallback(this.Ondelete_bar_codeOperationCompleted);
            }
            this.InvokeAsync("delete_bar_code", new object[] {
                        su,
                        sp,
                        bar_code}, this.delete_bar_codeOperationCompleted, userState);
        }
        
        private void Ondelete_bar_codeOperationCompleted(object arg) {
            if ((this.delete_bar_codeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delete_bar_codeCompleted(this, new delete_bar_codeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_bar_codes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_bar_codes(string su, string sp, string bar_code, out System.Xml.XmlNode bar_codes) {
            object[] results = this.Invoke("get_bar_codes", new object[] {
                        su,
                        sp,
                        bar_code});
            bar_codes = ((System.Xml.XmlNode)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_bar_codesAsync(string su, string sp, string bar_code) {
            this.get_bar_codesAsync(su, sp, bar_code, null);
        }
        
        public void get_bar_codesAsync(string su, string sp, string bar_code, object userState) {
            if ((this.get_bar_codesOperationCompleted == null)) {
                this.get_bar_codesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_bar_codesOperationCompleted);
            }
            this.InvokeAsync("get_bar_codes", new object[] {
                        su,
                        sp,
                        bar_code}, this.get_bar_codesOperationCompleted, userState);
        }
        
        private void Onget_bar_codesOperationCompleted(object arg) {
            if ((this.get_bar_codesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_bar_codesCompleted(this, new get_bar_codesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/save_car_numbers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int save_car_numbers(string su, string sp, string car_number) {
            object[] results = this.Invoke("save_car_numbers", new object[] {
                        su,
                        sp,
                        car_number});
            return ((int)(results[0]));
        }
        
        public void save_car_numbersAsync(string su, string sp, string car_number) {
            this.save_car_numbersAsync(su, sp, car_number, null);
        }
        
        public void save_car_numbersAsync(string su, string sp, string car_number, object userState) {
            if ((this.save_car_numbersOperationCompleted == null)) {
                this.save_car_numbersOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsave_car_numbersOperationCompleted);
            }
            this.InvokeAsync("save_car_numbers", new object[] {
                        su,
                        sp,
                        car_number}, this.save_car_numbersOperationCompleted, userState);
        }
        
        private void Onsave_car_numbersOperationCompleted(object arg) {
            if ((this.save_car_numbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.save_car_numbersCompleted(this, new save_car_numbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/delete_car_numbers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int delete_car_numbers(string su, string sp, string car_number) {
            object[] results = this.Invoke("delete_car_numbers", new object[] {
                        su,
                        sp,
                        car_number});
            return ((int)(results[0]));
        }
        
        public void delete_car_numbersAsync(string su, string sp, string car_number) {
            this.delete_car_numbersAsync(su, sp, car_number, null);
        }
        
        public void delete_car_numbersAsync(string su, string sp, string car_number, object userState) {
            if ((this.delete_car_numbersOperationCompleted == null)) {
                this.delete_car_numbersOperationCompleted = new System.Threading.SendOrPostCallback(this.Ondelete_car_numbersOperationCompleted);
            }
            this.InvokeAsync("delete_car_numbers", new object[] {
                        su,
                        sp,
                        car_number}, this.delete_car_numbersOperationCompleted, userState);
        }
        
        private void Ondelete_car_numbersOperationCompleted(object arg) {
            if ((this.delete_car_numbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delete_car_numbersCompleted(this, new delete_car_numbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_car_numbers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_car_numbers(string su, string sp, out System.Xml.XmlNode car_numbers) {
            object[] results = this.Invoke("get_car_numbers", new object[] {
                        su,
                        sp});
            car_numbers = ((System.Xml.XmlNode)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_car_numbersAsync(string su, string sp) {
            this.get_car_numbersAsync(su, sp, null);
        }
        
        public void get_car_numbersAsync(string su, string sp, object userState) {
            if ((this.get_car_numbersOperationCompleted == null)) {
                this.get_car_numbersOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_car_numbersOperationCompleted);
            }
            this.InvokeAsync("get_car_numbers", new object[] {
                        su,
                        sp}, this.get_car_numbersOperationCompleted, userState);
        }
        
        private void Onget_car_numbersOperationCompleted(object arg) {
            if ((this.get_car_numbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_car_numbersCompleted(this, new get_car_numbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_name_from_tin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string get_name_from_tin(string su, string sp, string tin) {
            object[] results = this.Invoke("get_name_from_tin", new object[] {
                        su,
                        sp,
                        tin});
            return ((string)(results[0]));
        }
        
        public void get_name_from_tinAsync(string su, string sp, string tin) {
            this.get_name_from_tinAsync(su, sp, tin, null);
        }
        
        public void get_name_from_tinAsync(string su, string sp, string tin, object userState) {
            if ((this.get_name_from_tinOperationCompleted == null)) {
                this.get_name_from_tinOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_name_from_tinOperationCompleted);
            }
            this.InvokeAsync("get_name_from_tin", new object[] {
                        su,
                        sp,
                        tin}, this.get_name_from_tinOperationCompleted, userState);
        }
        
        private void Onget_name_from_tinOperationCompleted(object arg) {
            if ((this.get_name_from_tinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_name_from_tinCompleted(this, new get_name_from_tinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_error_codes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_error_codes(string su, string sp) {
            object[] results = this.Invoke("get_error_codes", new object[] {
                        su,
                        sp});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_error_codesAsync(string su, string sp) {
            this.get_error_codesAsync(su, sp, null);
        }
        
        public void get_error_codesAsync(string su, string sp, object userState) {
            if ((this.get_error_codesOperationCompleted == null)) {
                this.get_error_codesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_error_codesOperationCompleted);
            }
            this.InvokeAsync("get_error_codes", new object[] {
                        su,
                        sp}, this.get_error_codesOperationCompleted, userState);
        }
        
        private void Onget_error_codesOperationCompleted(object arg) {
            if ((this.get_error_codesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_error_codesCompleted(this, new get_error_codesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_tin_from_un_id", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string get_tin_from_un_id(string su, string sp, int un_id, out string name) {
            object[] results = this.Invoke("get_tin_from_un_id", new object[] {
                        su,
                        sp,
                        un_id});
            name = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void get_tin_from_un_idAsync(string su, string sp, int un_id) {
            this.get_tin_from_un_idAsync(su, sp, un_id, null);
        }
        
        public void get_tin_from_un_idAsync(string su, string sp, int un_id, object userState) {
            if ((this.get_tin_from_un_idOperationCompleted == null)) {
                this.get_tin_from_un_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_tin_from_un_idOperationCompleted);
            }
            this.InvokeAsync("get_tin_from_un_id", new object[] {
                        su,
                        sp,
                        un_id}, this.get_tin_from_un_idOperationCompleted, userState);
        }
        
        private void Onget_tin_from_un_idOperationCompleted(object arg) {
            if ((this.get_tin_from_un_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_tin_from_un_idCompleted(this, new get_tin_from_un_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_payer_type_from_un_id", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_payer_type_from_un_id(string su, string sp, int un_id) {
            object[] results = this.Invoke("get_payer_type_from_un_id", new object[] {
                        su,
                        sp,
                        un_id});
            return ((int)(results[0]));
        }
        
        public void get_payer_type_from_un_idAsync(string su, string sp, int un_id) {
            this.get_payer_type_from_un_idAsync(su, sp, un_id, null);
        }
        
        public void get_payer_type_from_un_idAsync(string su, string sp, int un_id, object userState) {
            if ((this.get_payer_type_from_un_idOperationCompleted == null)) {
                this.get_payer_type_from_un_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_payer_type_from_un_idOperationCompleted);
            }
            this.InvokeAsync("get_payer_type_from_un_id", new object[] {
                        su,
                        sp,
                        un_id}, this.get_payer_type_from_un_idOperationCompleted, userState);
        }
        
        private void Onget_payer_type_from_un_idOperationCompleted(object arg) {
            if ((this.get_payer_type_from_un_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_payer_type_from_un_idCompleted(this, new get_payer_type_from_un_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/is_vat_payer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool is_vat_payer(string su, string sp, int un_id) {
            object[] results = this.Invoke("is_vat_payer", new object[] {
                        su,
                        sp,
                        un_id});
            return ((bool)(results[0]));
        }
        
        public void is_vat_payerAsync(string su, string sp, int un_id) {
            this.is_vat_payerAsync(su, sp, un_id, null);
        }
        
        public void is_vat_payerAsync(string su, string sp, int un_id, object userState) {
            if ((this.is_vat_payerOperationCompleted == null)) {
                this.is_vat_payerOperationCompleted = new System.Threading.SendOrPostCallback(this.Onis_vat_payerOperationCompleted);
            }
            this.InvokeAsync("is_vat_payer", new object[] {
                        su,
                        sp,
                        un_id}, this.is_vat_payerOperationCompleted, userState);
        }
        
        private void Onis_vat_payerOperationCompleted(object arg) {
            if ((this.is_vat_payerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.is_vat_payerCompleted(this, new is_vat_payerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/is_vat_payer_tin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool is_vat_payer_tin(string su, string sp, string tin) {
            object[] results = this.Invoke("is_vat_payer_tin", new object[] {
                        su,
                        sp,
                        tin});
            return ((bool)(results[0]));
        }
        
        public void is_vat_payer_tinAsync(string su, string sp, string tin) {
            this.is_vat_payer_tinAsync(su, sp, tin, null);
        }
        
        public void is_vat_payer_tinAsync(string su, string sp, string tin, object userState) {
            if ((this.is_vat_payer_tinOperationCompleted == null)) {
                this.is_vat_payer_tinOperationCompleted = new System.Threading.SendOrPostCallback(this.Onis_vat_payer_tinOperationCompleted);
            }
            this.InvokeAsync("is_vat_payer_tin", new object[] {
                        su,
                        sp,
                        tin}, this.is_vat_payer_tinOperationCompleted, userState);
        }
        
        private void Onis_vat_payer_tinOperationCompleted(object arg) {
            if ((this.is_vat_payer_tinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.is_vat_payer_tinCompleted(this, new is_vat_payer_tinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_adjusted_waybills", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_adjusted_waybills(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("get_adjusted_waybills", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_adjusted_waybillsAsync(string su, string sp, int waybill_id) {
            this.get_adjusted_waybillsAsync(su, sp, waybill_id, null);
        }
        
        public void get_adjusted_waybillsAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.get_adjusted_waybillsOperationCompleted == null)) {
                this.get_adjusted_waybillsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_adjusted_waybillsOperationCompleted);
            }
            this.InvokeAsync("get_adjusted_waybills", new object[] {
                        su,
                        sp,
                        waybill_id}, this.get_adjusted_waybillsOperationCompleted, userState);
        }
        
        private void Onget_adjusted_waybillsOperationCompleted(object arg) {
            if ((this.get_adjusted_waybillsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_adjusted_waybillsCompleted(this, new get_adjusted_waybillsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_adjusted_waybill", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_adjusted_waybill(string su, string sp, int id) {
            object[] results = this.Invoke("get_adjusted_waybill", new object[] {
                        su,
                        sp,
                        id});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_adjusted_waybillAsync(string su, string sp, int id) {
            this.get_adjusted_waybillAsync(su, sp, id, null);
        }
        
        public void get_adjusted_waybillAsync(string su, string sp, int id, object userState) {
            if ((this.get_adjusted_waybillOperationCompleted == null)) {
                this.get_adjusted_waybillOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_adjusted_waybillOperationCompleted);
            }
            this.InvokeAsync("get_adjusted_waybill", new object[] {
                        su,
                        sp,
                        id}, this.get_adjusted_waybillOperationCompleted, userState);
        }
        
        private void Onget_adjusted_waybillOperationCompleted(object arg) {
            if ((this.get_adjusted_waybillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_adjusted_waybillCompleted(this, new get_adjusted_waybillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_print_pdf", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] get_print_pdf(string su, string sp, int waybill_id) {
            object[] results = this.Invoke("get_print_pdf", new object[] {
                        su,
                        sp,
                        waybill_id});
            return ((byte[])(results[0]));
        }
        
        public void get_print_pdfAsync(string su, string sp, int waybill_id) {
            this.get_print_pdfAsync(su, sp, waybill_id, null);
        }
        
        public void get_print_pdfAsync(string su, string sp, int waybill_id, object userState) {
            if ((this.get_print_pdfOperationCompleted == null)) {
                this.get_print_pdfOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_print_pdfOperationCompleted);
            }
            this.InvokeAsync("get_print_pdf", new object[] {
                        su,
                        sp,
                        waybill_id}, this.get_print_pdfOperationCompleted, userState);
        }
        
        private void Onget_print_pdfOperationCompleted(object arg) {
            if ((this.get_print_pdfCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_print_pdfCompleted(this, new get_print_pdfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_waybill_goods_list", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_waybill_goods_list(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            object[] results = this.Invoke("get_waybill_goods_list", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_waybill_goods_listAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            this.get_waybill_goods_listAsync(su, sp, itypes, buyer_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, null);
        }
        
        public void get_waybill_goods_listAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, object userState) {
            if ((this.get_waybill_goods_listOperationCompleted == null)) {
                this.get_waybill_goods_listOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_waybill_goods_listOperationCompleted);
            }
            this.InvokeAsync("get_waybill_goods_list", new object[] {
                        su,
                        sp,
                        itypes,
                        buyer_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment}, this.get_waybill_goods_listOperationCompleted, userState);
        }
        
        private void Onget_waybill_goods_listOperationCompleted(object arg) {
            if ((this.get_waybill_goods_listCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_waybill_goods_listCompleted(this, new get_waybill_goods_listCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/get_buyer_waybilll_goods_list", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode get_buyer_waybilll_goods_list(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> begin_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> create_date_e, string driver_tin, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> delivery_date_e, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<decimal> full_amount, string waybill_number, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_s, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            object[] results = this.Invoke("get_buyer_waybilll_goods_list", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void get_buyer_waybilll_goods_listAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            this.get_buyer_waybilll_goods_listAsync(su, sp, itypes, seller_tin, statuses, car_number, begin_date_s, begin_date_e, create_date_s, create_date_e, driver_tin, delivery_date_s, delivery_date_e, full_amount, waybill_number, close_date_s, close_date_e, s_user_ids, comment, null);
        }
        
        public void get_buyer_waybilll_goods_listAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, object userState) {
            if ((this.get_buyer_waybilll_goods_listOperationCompleted == null)) {
                this.get_buyer_waybilll_goods_listOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_buyer_waybilll_goods_listOperationCompleted);
            }
            this.InvokeAsync("get_buyer_waybilll_goods_list", new object[] {
                        su,
                        sp,
                        itypes,
                        seller_tin,
                        statuses,
                        car_number,
                        begin_date_s,
                        begin_date_e,
                        create_date_s,
                        create_date_e,
                        driver_tin,
                        delivery_date_s,
                        delivery_date_e,
                        full_amount,
                        waybill_number,
                        close_date_s,
                        close_date_e,
                        s_user_ids,
                        comment}, this.get_buyer_waybilll_goods_listOperationCompleted, userState);
        }
        
        private void Onget_buyer_waybilll_goods_listOperationCompleted(object arg) {
            if ((this.get_buyer_waybilll_goods_listCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_buyer_waybilll_goods_listCompleted(this, new get_buyer_waybilll_goods_listCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
