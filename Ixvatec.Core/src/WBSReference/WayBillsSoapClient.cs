namespace Ixvatec.Core.WBSReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WayBillsSoapClient : System.ServiceModel.ClientBase<WayBillsSoap>, WayBillsSoap {
        
        public WayBillsSoapClient() {
        }
        
        public WayBillsSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WayBillsSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WayBillsSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WayBillsSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        what_is_my_ipResponse WayBillsSoap.what_is_my_ip(what_is_my_ipRequest request) {
            return base.Channel.what_is_my_ip(request);
        }
        
        public string what_is_my_ip() {
            what_is_my_ipRequest inValue = new what_is_my_ipRequest();
            inValue.Body = new what_is_my_ipRequestBody();
            what_is_my_ipResponse retVal = ((WayBillsSoap)(this)).what_is_my_ip(inValue);
            return retVal.Body.what_is_my_ipResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_server_timeResponse WayBillsSoap.get_server_time(get_server_timeRequest request) {
            return base.Channel.get_server_time(request);
        }
        
        public string get_server_time() {
            get_server_timeRequest inValue = new get_server_timeRequest();
            inValue.Body = new get_server_timeRequestBody();
            get_server_timeResponse retVal = ((WayBillsSoap)(this)).get_server_time(inValue);
            return retVal.Body.get_server_timeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        create_service_userResponse WayBillsSoap.create_service_user(create_service_userRequest request) {
            return base.Channel.create_service_user(request);
        }
        
        public bool create_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            create_service_userRequest inValue = new create_service_userRequest();
            inValue.Body = new create_service_userRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            create_service_userResponse retVal = ((WayBillsSoap)(this)).create_service_user(inValue);
            return retVal.Body.create_service_userResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        update_service_userResponse WayBillsSoap.update_service_user(update_service_userRequest request) {
            return base.Channel.update_service_user(request);
        }
        
        public bool update_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            update_service_userRequest inValue = new update_service_userRequest();
            inValue.Body = new update_service_userRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            update_service_userResponse retVal = ((WayBillsSoap)(this)).update_service_user(inValue);
            return retVal.Body.update_service_userResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_service_usersResponse WayBillsSoap.get_service_users(get_service_usersRequest request) {
            return base.Channel.get_service_users(request);
        }
        
        public System.Xml.XmlElement get_service_users(string user_name, string user_password) {
            get_service_usersRequest inValue = new get_service_usersRequest();
            inValue.Body = new get_service_usersRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            get_service_usersResponse retVal = ((WayBillsSoap)(this)).get_service_users(inValue);
            return retVal.Body.get_service_usersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        chek_service_userResponse WayBillsSoap.chek_service_user(chek_service_userRequest request) {
            return base.Channel.chek_service_user(request);
        }
        
        public bool chek_service_user(string su, string sp, out int un_id, out int s_user_id) {
            chek_service_userRequest inValue = new chek_service_userRequest();
            inValue.Body = new chek_service_userRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            chek_service_userResponse retVal = ((WayBillsSoap)(this)).chek_service_user(inValue);
            un_id = retVal.Body.un_id;
            s_user_id = retVal.Body.s_user_id;
            return retVal.Body.chek_service_userResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_akciz_codesResponse WayBillsSoap.get_akciz_codes(get_akciz_codesRequest request) {
            return base.Channel.get_akciz_codes(request);
        }
        
        public System.Xml.XmlElement get_akciz_codes(string su, string sp, string s_text) {
            get_akciz_codesRequest inValue = new get_akciz_codesRequest();
            inValue.Body = new get_akciz_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_text = s_text;
            get_akciz_codesResponse retVal = ((WayBillsSoap)(this)).get_akciz_codes(inValue);
            return retVal.Body.get_akciz_codesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_typesResponse WayBillsSoap.get_waybill_types(get_waybill_typesRequest request) {
            return base.Channel.get_waybill_types(request);
        }
        
        public System.Xml.XmlElement get_waybill_types(string su, string sp) {
            get_waybill_typesRequest inValue = new get_waybill_typesRequest();
            inValue.Body = new get_waybill_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_waybill_typesResponse retVal = ((WayBillsSoap)(this)).get_waybill_types(inValue);
            return retVal.Body.get_waybill_typesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_unitsResponse WayBillsSoap.get_waybill_units(get_waybill_unitsRequest request) {
            return base.Channel.get_waybill_units(request);
        }
        
        public System.Xml.XmlElement get_waybill_units(string su, string sp) {
            get_waybill_unitsRequest inValue = new get_waybill_unitsRequest();
            inValue.Body = new get_waybill_unitsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_waybill_unitsResponse retVal = ((WayBillsSoap)(this)).get_waybill_units(inValue);
            return retVal.Body.get_waybill_unitsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_trans_typesResponse WayBillsSoap.get_trans_types(get_trans_typesRequest request) {
            return base.Channel.get_trans_types(request);
        }
        
        public System.Xml.XmlElement get_trans_types(string su, string sp) {
            get_trans_typesRequest inValue = new get_trans_typesRequest();
            inValue.Body = new get_trans_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_trans_typesResponse retVal = ((WayBillsSoap)(this)).get_trans_types(inValue);
            return retVal.Body.get_trans_typesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_waybillResponse WayBillsSoap.save_waybill(save_waybillRequest request) {
            return base.Channel.save_waybill(request);
        }
        
        public System.Xml.XmlElement save_waybill(string su, string sp, System.Xml.XmlElement waybill) {
            save_waybillRequest inValue = new save_waybillRequest();
            inValue.Body = new save_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill = waybill;
            save_waybillResponse retVal = ((WayBillsSoap)(this)).save_waybill(inValue);
            return retVal.Body.save_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybillResponse WayBillsSoap.get_waybill(get_waybillRequest request) {
            return base.Channel.get_waybill(request);
        }
        
        public System.Xml.XmlElement get_waybill(string su, string sp, int waybill_id) {
            get_waybillRequest inValue = new get_waybillRequest();
            inValue.Body = new get_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            get_waybillResponse retVal = ((WayBillsSoap)(this)).get_waybill(inValue);
            return retVal.Body.get_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_by_numberResponse WayBillsSoap.get_waybill_by_number(get_waybill_by_numberRequest request) {
            return base.Channel.get_waybill_by_number(request);
        }
        
        public System.Xml.XmlElement get_waybill_by_number(string su, string sp, string waybill_number) {
            get_waybill_by_numberRequest inValue = new get_waybill_by_numberRequest();
            inValue.Body = new get_waybill_by_numberRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_number = waybill_number;
            get_waybill_by_numberResponse retVal = ((WayBillsSoap)(this)).get_waybill_by_number(inValue);
            return retVal.Body.get_waybill_by_numberResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybillsResponse WayBillsSoap.get_waybills(get_waybillsRequest request) {
            return base.Channel.get_waybills(request);
        }
        
        public System.Xml.XmlElement get_waybills(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            get_waybillsRequest inValue = new get_waybillsRequest();
            inValue.Body = new get_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            get_waybillsResponse retVal = ((WayBillsSoap)(this)).get_waybills(inValue);
            return retVal.Body.get_waybillsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_buyer_waybillsResponse WayBillsSoap.get_buyer_waybills(get_buyer_waybillsRequest request) {
            return base.Channel.get_buyer_waybills(request);
        }
        
        public System.Xml.XmlElement get_buyer_waybills(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            get_buyer_waybillsRequest inValue = new get_buyer_waybillsRequest();
            inValue.Body = new get_buyer_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.seller_tin = seller_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            get_buyer_waybillsResponse retVal = ((WayBillsSoap)(this)).get_buyer_waybills(inValue);
            return retVal.Body.get_buyer_waybillsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybills_exResponse WayBillsSoap.get_waybills_ex(get_waybills_exRequest request) {
            return base.Channel.get_waybills_ex(request);
        }
        
        public System.Xml.XmlElement get_waybills_ex(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            get_waybills_exRequest inValue = new get_waybills_exRequest();
            inValue.Body = new get_waybills_exRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            inValue.Body.is_confirmed = is_confirmed;
            get_waybills_exResponse retVal = ((WayBillsSoap)(this)).get_waybills_ex(inValue);
            return retVal.Body.get_waybills_exResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_buyer_waybills_exResponse WayBillsSoap.get_buyer_waybills_ex(get_buyer_waybills_exRequest request) {
            return base.Channel.get_buyer_waybills_ex(request);
        }
        
        public System.Xml.XmlElement get_buyer_waybills_ex(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            get_buyer_waybills_exRequest inValue = new get_buyer_waybills_exRequest();
            inValue.Body = new get_buyer_waybills_exRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.seller_tin = seller_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            inValue.Body.is_confirmed = is_confirmed;
            get_buyer_waybills_exResponse retVal = ((WayBillsSoap)(this)).get_buyer_waybills_ex(inValue);
            return retVal.Body.get_buyer_waybills_exResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_transporter_waybillsResponse WayBillsSoap.get_transporter_waybills(get_transporter_waybillsRequest request) {
            return base.Channel.get_transporter_waybills(request);
        }
        
        public System.Xml.XmlElement get_transporter_waybills(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            get_transporter_waybillsRequest inValue = new get_transporter_waybillsRequest();
            inValue.Body = new get_transporter_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            inValue.Body.is_confirmed = is_confirmed;
            get_transporter_waybillsResponse retVal = ((WayBillsSoap)(this)).get_transporter_waybills(inValue);
            return retVal.Body.get_transporter_waybillsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        send_waybillResponse WayBillsSoap.send_waybill(send_waybillRequest request) {
            return base.Channel.send_waybill(request);
        }
        
        public string send_waybill(string su, string sp, int waybill_id) {
            send_waybillRequest inValue = new send_waybillRequest();
            inValue.Body = new send_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            send_waybillResponse retVal = ((WayBillsSoap)(this)).send_waybill(inValue);
            return retVal.Body.send_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        send_waybil_vdResponse WayBillsSoap.send_waybil_vd(send_waybil_vdRequest request) {
            return base.Channel.send_waybil_vd(request);
        }
        
        public string send_waybil_vd(string su, string sp, System.DateTime begin_date, int waybill_id) {
            send_waybil_vdRequest inValue = new send_waybil_vdRequest();
            inValue.Body = new send_waybil_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.begin_date = begin_date;
            inValue.Body.waybill_id = waybill_id;
            send_waybil_vdResponse retVal = ((WayBillsSoap)(this)).send_waybil_vd(inValue);
            return retVal.Body.send_waybil_vdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        close_waybillResponse WayBillsSoap.close_waybill(close_waybillRequest request) {
            return base.Channel.close_waybill(request);
        }
        
        public int close_waybill(string su, string sp, int waybill_id) {
            close_waybillRequest inValue = new close_waybillRequest();
            inValue.Body = new close_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            close_waybillResponse retVal = ((WayBillsSoap)(this)).close_waybill(inValue);
            return retVal.Body.close_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        close_waybill_vdResponse WayBillsSoap.close_waybill_vd(close_waybill_vdRequest request) {
            return base.Channel.close_waybill_vd(request);
        }
        
        public int close_waybill_vd(string su, string sp, System.DateTime delivery_date, int waybill_id) {
            close_waybill_vdRequest inValue = new close_waybill_vdRequest();
            inValue.Body = new close_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.delivery_date = delivery_date;
            inValue.Body.waybill_id = waybill_id;
            close_waybill_vdResponse retVal = ((WayBillsSoap)(this)).close_waybill_vd(inValue);
            return retVal.Body.close_waybill_vdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ref_waybillResponse WayBillsSoap.ref_waybill(ref_waybillRequest request) {
            return base.Channel.ref_waybill(request);
        }
        
        public int ref_waybill(string su, string sp, int waybill_id) {
            ref_waybillRequest inValue = new ref_waybillRequest();
            inValue.Body = new ref_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            ref_waybillResponse retVal = ((WayBillsSoap)(this)).ref_waybill(inValue);
            return retVal.Body.ref_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ref_waybill_vdResponse WayBillsSoap.ref_waybill_vd(ref_waybill_vdRequest request) {
            return base.Channel.ref_waybill_vd(request);
        }
        
        public int ref_waybill_vd(string su, string sp, int waybill_id, string comment) {
            ref_waybill_vdRequest inValue = new ref_waybill_vdRequest();
            inValue.Body = new ref_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.comment = comment;
            ref_waybill_vdResponse retVal = ((WayBillsSoap)(this)).ref_waybill_vd(inValue);
            return retVal.Body.ref_waybill_vdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        del_waybillResponse WayBillsSoap.del_waybill(del_waybillRequest request) {
            return base.Channel.del_waybill(request);
        }
        
        public int del_waybill(string su, string sp, int waybill_id) {
            del_waybillRequest inValue = new del_waybillRequest();
            inValue.Body = new del_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            del_waybillResponse retVal = ((WayBillsSoap)(this)).del_waybill(inValue);
            return retVal.Body.del_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        confirm_waybillResponse WayBillsSoap.confirm_waybill(confirm_waybillRequest request) {
            return base.Channel.confirm_waybill(request);
        }
        
        public bool confirm_waybill(string su, string sp, int waybill_id) {
            confirm_waybillRequest inValue = new confirm_waybillRequest();
            inValue.Body = new confirm_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            confirm_waybillResponse retVal = ((WayBillsSoap)(this)).confirm_waybill(inValue);
            return retVal.Body.confirm_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        reject_waybillResponse WayBillsSoap.reject_waybill(reject_waybillRequest request) {
            return base.Channel.reject_waybill(request);
        }
        
        public bool reject_waybill(string su, string sp, int waybill_id) {
            reject_waybillRequest inValue = new reject_waybillRequest();
            inValue.Body = new reject_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            reject_waybillResponse retVal = ((WayBillsSoap)(this)).reject_waybill(inValue);
            return retVal.Body.reject_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_waybill_transporterResponse WayBillsSoap.save_waybill_transporter(save_waybill_transporterRequest request) {
            return base.Channel.save_waybill_transporter(request);
        }
        
        public int save_waybill_transporter(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info) {
            save_waybill_transporterRequest inValue = new save_waybill_transporterRequest();
            inValue.Body = new save_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.car_number = car_number;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.chek_driver_tin = chek_driver_tin;
            inValue.Body.driver_name = driver_name;
            inValue.Body.trans_id = trans_id;
            inValue.Body.trans_txt = trans_txt;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            save_waybill_transporterResponse retVal = ((WayBillsSoap)(this)).save_waybill_transporter(inValue);
            return retVal.Body.save_waybill_transporterResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        send_waybill_transporterResponse WayBillsSoap.send_waybill_transporter(send_waybill_transporterRequest request) {
            return base.Channel.send_waybill_transporter(request);
        }
        
        public int send_waybill_transporter(string su, string sp, int waybill_id, System.DateTime begin_date, out string waybill_number) {
            send_waybill_transporterRequest inValue = new send_waybill_transporterRequest();
            inValue.Body = new send_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.begin_date = begin_date;
            send_waybill_transporterResponse retVal = ((WayBillsSoap)(this)).send_waybill_transporter(inValue);
            waybill_number = retVal.Body.waybill_number;
            return retVal.Body.send_waybill_transporterResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        close_waybill_transporterResponse WayBillsSoap.close_waybill_transporter(close_waybill_transporterRequest request) {
            return base.Channel.close_waybill_transporter(request);
        }
        
        public int close_waybill_transporter(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date) {
            close_waybill_transporterRequest inValue = new close_waybill_transporterRequest();
            inValue.Body = new close_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            inValue.Body.delivery_date = delivery_date;
            close_waybill_transporterResponse retVal = ((WayBillsSoap)(this)).close_waybill_transporter(inValue);
            return retVal.Body.close_waybill_transporterResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_invoiceResponse WayBillsSoap.save_invoice(save_invoiceRequest request) {
            return base.Channel.save_invoice(request);
        }
        
        public int save_invoice(string su, string sp, int waybill_id, int in_inv_id, out int out_inv_id) {
            save_invoiceRequest inValue = new save_invoiceRequest();
            inValue.Body = new save_invoiceRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.in_inv_id = in_inv_id;
            save_invoiceResponse retVal = ((WayBillsSoap)(this)).save_invoice(inValue);
            out_inv_id = retVal.Body.out_inv_id;
            return retVal.Body.save_invoiceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_waybill_tamplateResponse WayBillsSoap.save_waybill_tamplate(save_waybill_tamplateRequest request) {
            return base.Channel.save_waybill_tamplate(request);
        }
        
        public int save_waybill_tamplate(string su, string sp, string v_name, System.Xml.XmlElement waybill) {
            save_waybill_tamplateRequest inValue = new save_waybill_tamplateRequest();
            inValue.Body = new save_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.v_name = v_name;
            inValue.Body.waybill = waybill;
            save_waybill_tamplateResponse retVal = ((WayBillsSoap)(this)).save_waybill_tamplate(inValue);
            return retVal.Body.save_waybill_tamplateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_tamplatesResponse WayBillsSoap.get_waybill_tamplates(get_waybill_tamplatesRequest request) {
            return base.Channel.get_waybill_tamplates(request);
        }
        
        public int get_waybill_tamplates(string su, string sp, out System.Xml.XmlElement waybill_tamplates) {
            get_waybill_tamplatesRequest inValue = new get_waybill_tamplatesRequest();
            inValue.Body = new get_waybill_tamplatesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_waybill_tamplatesResponse retVal = ((WayBillsSoap)(this)).get_waybill_tamplates(inValue);
            waybill_tamplates = retVal.Body.waybill_tamplates;
            return retVal.Body.get_waybill_tamplatesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_c_waybillResponse WayBillsSoap.get_c_waybill(get_c_waybillRequest request) {
            return base.Channel.get_c_waybill(request);
        }
        
        public int get_c_waybill(string su, string sp, System.DateTime s_dt, System.DateTime e_dt, out System.Xml.XmlElement waybill_tamplates) {
            get_c_waybillRequest inValue = new get_c_waybillRequest();
            inValue.Body = new get_c_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_dt = s_dt;
            inValue.Body.e_dt = e_dt;
            get_c_waybillResponse retVal = ((WayBillsSoap)(this)).get_c_waybill(inValue);
            waybill_tamplates = retVal.Body.waybill_tamplates;
            return retVal.Body.get_c_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_tamplateResponse WayBillsSoap.get_waybill_tamplate(get_waybill_tamplateRequest request) {
            return base.Channel.get_waybill_tamplate(request);
        }
        
        public int get_waybill_tamplate(string su, string sp, int id, out System.Xml.XmlElement waybill_tamplate) {
            get_waybill_tamplateRequest inValue = new get_waybill_tamplateRequest();
            inValue.Body = new get_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            get_waybill_tamplateResponse retVal = ((WayBillsSoap)(this)).get_waybill_tamplate(inValue);
            waybill_tamplate = retVal.Body.waybill_tamplate;
            return retVal.Body.get_waybill_tamplateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        delete_waybill_tamplateResponse WayBillsSoap.delete_waybill_tamplate(delete_waybill_tamplateRequest request) {
            return base.Channel.delete_waybill_tamplate(request);
        }
        
        public int delete_waybill_tamplate(string su, string sp, int id) {
            delete_waybill_tamplateRequest inValue = new delete_waybill_tamplateRequest();
            inValue.Body = new delete_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            delete_waybill_tamplateResponse retVal = ((WayBillsSoap)(this)).delete_waybill_tamplate(inValue);
            return retVal.Body.delete_waybill_tamplateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_bar_codeResponse WayBillsSoap.save_bar_code(save_bar_codeRequest request) {
            return base.Channel.save_bar_code(request);
        }
        
        public int save_bar_code(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            save_bar_codeRequest inValue = new save_bar_codeRequest();
            inValue.Body = new save_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            inValue.Body.goods_name = goods_name;
            inValue.Body.unit_id = unit_id;
            inValue.Body.unit_txt = unit_txt;
            inValue.Body.a_id = a_id;
            save_bar_codeResponse retVal = ((WayBillsSoap)(this)).save_bar_code(inValue);
            return retVal.Body.save_bar_codeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        delete_bar_codeResponse WayBillsSoap.delete_bar_code(delete_bar_codeRequest request) {
            return base.Channel.delete_bar_code(request);
        }
        
        public int delete_bar_code(string su, string sp, string bar_code) {
            delete_bar_codeRequest inValue = new delete_bar_codeRequest();
            inValue.Body = new delete_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            delete_bar_codeResponse retVal = ((WayBillsSoap)(this)).delete_bar_code(inValue);
            return retVal.Body.delete_bar_codeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_bar_codesResponse WayBillsSoap.get_bar_codes(get_bar_codesRequest request) {
            return base.Channel.get_bar_codes(request);
        }
        
        public int get_bar_codes(string su, string sp, string bar_code, out System.Xml.XmlElement bar_codes) {
            get_bar_codesRequest inValue = new get_bar_codesRequest();
            inValue.Body = new get_bar_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            get_bar_codesResponse retVal = ((WayBillsSoap)(this)).get_bar_codes(inValue);
            bar_codes = retVal.Body.bar_codes;
            return retVal.Body.get_bar_codesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_car_numbersResponse WayBillsSoap.save_car_numbers(save_car_numbersRequest request) {
            return base.Channel.save_car_numbers(request);
        }
        
        public int save_car_numbers(string su, string sp, string car_number) {
            save_car_numbersRequest inValue = new save_car_numbersRequest();
            inValue.Body = new save_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            save_car_numbersResponse retVal = ((WayBillsSoap)(this)).save_car_numbers(inValue);
            return retVal.Body.save_car_numbersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        delete_car_numbersResponse WayBillsSoap.delete_car_numbers(delete_car_numbersRequest request) {
            return base.Channel.delete_car_numbers(request);
        }
        
        public int delete_car_numbers(string su, string sp, string car_number) {
            delete_car_numbersRequest inValue = new delete_car_numbersRequest();
            inValue.Body = new delete_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            delete_car_numbersResponse retVal = ((WayBillsSoap)(this)).delete_car_numbers(inValue);
            return retVal.Body.delete_car_numbersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_car_numbersResponse WayBillsSoap.get_car_numbers(get_car_numbersRequest request) {
            return base.Channel.get_car_numbers(request);
        }
        
        public int get_car_numbers(string su, string sp, out System.Xml.XmlElement car_numbers) {
            get_car_numbersRequest inValue = new get_car_numbersRequest();
            inValue.Body = new get_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_car_numbersResponse retVal = ((WayBillsSoap)(this)).get_car_numbers(inValue);
            car_numbers = retVal.Body.car_numbers;
            return retVal.Body.get_car_numbersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_name_from_tinResponse WayBillsSoap.get_name_from_tin(get_name_from_tinRequest request) {
            return base.Channel.get_name_from_tin(request);
        }
        
        public string get_name_from_tin(string su, string sp, string tin) {
            get_name_from_tinRequest inValue = new get_name_from_tinRequest();
            inValue.Body = new get_name_from_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            get_name_from_tinResponse retVal = ((WayBillsSoap)(this)).get_name_from_tin(inValue);
            return retVal.Body.get_name_from_tinResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_error_codesResponse WayBillsSoap.get_error_codes(get_error_codesRequest request) {
            return base.Channel.get_error_codes(request);
        }
        
        public System.Xml.XmlElement get_error_codes(string su, string sp) {
            get_error_codesRequest inValue = new get_error_codesRequest();
            inValue.Body = new get_error_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            get_error_codesResponse retVal = ((WayBillsSoap)(this)).get_error_codes(inValue);
            return retVal.Body.get_error_codesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_tin_from_un_idResponse WayBillsSoap.get_tin_from_un_id(get_tin_from_un_idRequest request) {
            return base.Channel.get_tin_from_un_id(request);
        }
        
        public string get_tin_from_un_id(string su, string sp, int un_id, out string name) {
            get_tin_from_un_idRequest inValue = new get_tin_from_un_idRequest();
            inValue.Body = new get_tin_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            get_tin_from_un_idResponse retVal = ((WayBillsSoap)(this)).get_tin_from_un_id(inValue);
            name = retVal.Body.name;
            return retVal.Body.get_tin_from_un_idResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_payer_type_from_un_idResponse WayBillsSoap.get_payer_type_from_un_id(get_payer_type_from_un_idRequest request) {
            return base.Channel.get_payer_type_from_un_id(request);
        }
        
        public int get_payer_type_from_un_id(string su, string sp, int un_id) {
            get_payer_type_from_un_idRequest inValue = new get_payer_type_from_un_idRequest();
            inValue.Body = new get_payer_type_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            get_payer_type_from_un_idResponse retVal = ((WayBillsSoap)(this)).get_payer_type_from_un_id(inValue);
            return retVal.Body.get_payer_type_from_un_idResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        is_vat_payerResponse WayBillsSoap.is_vat_payer(is_vat_payerRequest request) {
            return base.Channel.is_vat_payer(request);
        }
        
        public bool is_vat_payer(string su, string sp, int un_id) {
            is_vat_payerRequest inValue = new is_vat_payerRequest();
            inValue.Body = new is_vat_payerRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            is_vat_payerResponse retVal = ((WayBillsSoap)(this)).is_vat_payer(inValue);
            return retVal.Body.is_vat_payerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        is_vat_payer_tinResponse WayBillsSoap.is_vat_payer_tin(is_vat_payer_tinRequest request) {
            return base.Channel.is_vat_payer_tin(request);
        }
        
        public bool is_vat_payer_tin(string su, string sp, string tin) {
            is_vat_payer_tinRequest inValue = new is_vat_payer_tinRequest();
            inValue.Body = new is_vat_payer_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            is_vat_payer_tinResponse retVal = ((WayBillsSoap)(this)).is_vat_payer_tin(inValue);
            return retVal.Body.is_vat_payer_tinResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_adjusted_waybillsResponse WayBillsSoap.get_adjusted_waybills(get_adjusted_waybillsRequest request) {
            return base.Channel.get_adjusted_waybills(request);
        }
        
        public System.Xml.XmlElement get_adjusted_waybills(string su, string sp, int waybill_id) {
            get_adjusted_waybillsRequest inValue = new get_adjusted_waybillsRequest();
            inValue.Body = new get_adjusted_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            get_adjusted_waybillsResponse retVal = ((WayBillsSoap)(this)).get_adjusted_waybills(inValue);
            return retVal.Body.get_adjusted_waybillsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_adjusted_waybillResponse WayBillsSoap.get_adjusted_waybill(get_adjusted_waybillRequest request) {
            return base.Channel.get_adjusted_waybill(request);
        }
        
        public System.Xml.XmlElement get_adjusted_waybill(string su, string sp, int id) {
            get_adjusted_waybillRequest inValue = new get_adjusted_waybillRequest();
            inValue.Body = new get_adjusted_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            get_adjusted_waybillResponse retVal = ((WayBillsSoap)(this)).get_adjusted_waybill(inValue);
            return retVal.Body.get_adjusted_waybillResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_print_pdfResponse WayBillsSoap.get_print_pdf(get_print_pdfRequest request) {
            return base.Channel.get_print_pdf(request);
        }
        
        public byte[] get_print_pdf(string su, string sp, int waybill_id) {
            get_print_pdfRequest inValue = new get_print_pdfRequest();
            inValue.Body = new get_print_pdfRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            get_print_pdfResponse retVal = ((WayBillsSoap)(this)).get_print_pdf(inValue);
            return retVal.Body.get_print_pdfResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_waybill_goods_listResponse WayBillsSoap.get_waybill_goods_list(get_waybill_goods_listRequest request) {
            return base.Channel.get_waybill_goods_list(request);
        }
        
        public System.Xml.XmlElement get_waybill_goods_list(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            get_waybill_goods_listRequest inValue = new get_waybill_goods_listRequest();
            inValue.Body = new get_waybill_goods_listRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            get_waybill_goods_listResponse retVal = ((WayBillsSoap)(this)).get_waybill_goods_list(inValue);
            return retVal.Body.get_waybill_goods_listResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_buyer_waybilll_goods_listResponse WayBillsSoap.get_buyer_waybilll_goods_list(get_buyer_waybilll_goods_listRequest request) {
            return base.Channel.get_buyer_waybilll_goods_list(request);
        }
        
        public System.Xml.XmlElement get_buyer_waybilll_goods_list(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            get_buyer_waybilll_goods_listRequest inValue = new get_buyer_waybilll_goods_listRequest();
            inValue.Body = new get_buyer_waybilll_goods_listRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.seller_tin = seller_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            get_buyer_waybilll_goods_listResponse retVal = ((WayBillsSoap)(this)).get_buyer_waybilll_goods_list(inValue);
            return retVal.Body.get_buyer_waybilll_goods_listResult;
        }
    }
}
