/*
 * Wraps calls to a remote SOAP service over HTTP so callers use plain methods instead of building
 * messages. Each operation has three forms: a blocking method that calls the base class Invoke,
 * and a Begin/End pair that calls BeginInvoke and EndInvoke. Every form passes the operation name,
 * which must match the name of the attributed method on this class, plus the arguments in declared
 * order. The base class serializes them as document-literal wrapped XML under the shared
 * namespace. Methods with a result read it from slot 0 of the returned array and cast it, and the
 * only shared state is what the base class holds, such as Url.
 */
#pragma warning disable 1591

namespace Client.PerfService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TestServiceSoap", Namespace="urn:microsoft.com:performancesamples:2004_05_29")]
    public class TestService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public TestService() {
            // Sets the endpoint that every call below posts to; a caller can assign Url after
            // construction to reach another server, and must do so before the Invoke or
            // BeginInvoke that should use it.
            this.Url = "http://localhost/PerfServer/TestService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/TransferSmall", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TransferSmall(int x, int y, int z) {
            // Invoke blocks until the response arrives and throws on a SOAP fault or transport
            // failure; the array order x, y, z must match the parameter order, because the base
            // class pairs values with this method's parameters by position.
            object[] results = this.Invoke("TransferSmall", new object[] {
                        x,
                        y,
                        z});
            // The response's single return value sits at index 0 as a boxed int, so the cast
            // unboxes it; for example, a reply carrying 6 makes this method return 6.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTransferSmall(int x, int y, int z, System.AsyncCallback callback, object asyncState) {
            // Starts the same call without blocking and returns the handle that must later go to
            // EndTransferSmall; callback runs when the reply is ready, and asyncState comes back
            // through the handle's AsyncState.
            return this.BeginInvoke("TransferSmall", new object[] {
                        x,
                        y,
                        z}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndTransferSmall(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any fault raised during
            // it, so errors from BeginTransferSmall surface here rather than at the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/TransferDataset", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransferDataset(SharedInterfaces.PerfTestDataSet ds, bool performDBOperation, string connectionstring) {
            // The result array is ignored because the operation returns nothing, yet the call
            // still blocks until the server replies, so a fault still throws here; the data set,
            // flag and connection string all travel in the request body.
            this.Invoke("TransferDataset", new object[] {
                        ds,
                        performDBOperation,
                        connectionstring});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTransferDataset(SharedInterfaces.PerfTestDataSet ds, bool performDBOperation, string connectionstring, System.AsyncCallback callback, object asyncState) {
            // The returned handle is meant for EndTransferDataset, which completes this call and
            // reports its outcome.
            return this.BeginInvoke("TransferDataset", new object[] {
                        ds,
                        performDBOperation,
                        connectionstring}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTransferDataset(System.IAsyncResult asyncResult) {
            // Needed even though nothing is returned, since it finishes the call and raises any
            // fault that occurred during it.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/TransferEmpty", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransferEmpty() {
            // An empty array stands for an operation with no parameters, so the request body
            // carries only the wrapper element; useful for timing the round trip with no payload.
            this.Invoke("TransferEmpty", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTransferEmpty(System.AsyncCallback callback, object asyncState) {
            // Same empty argument array as the blocking form; the handle must be passed to
            // EndTransferEmpty.
            return this.BeginInvoke("TransferEmpty", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTransferEmpty(System.IAsyncResult asyncResult) {
            // Completes the call and rethrows any fault; there is no value to read.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/TransferOrder", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransferOrder(SharedInterfaces.Order ord, bool performDBOperation, string connectionstring) {
            // Sends the order object with the flag and connection string in that order; the result
            // is discarded because the operation declares no return value.
            this.Invoke("TransferOrder", new object[] {
                        ord,
                        performDBOperation,
                        connectionstring});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTransferOrder(SharedInterfaces.Order ord, bool performDBOperation, string connectionstring, System.AsyncCallback callback, object asyncState) {
            // Begins the order transfer without blocking; pair the returned handle with
            // EndTransferOrder.
            return this.BeginInvoke("TransferOrder", new object[] {
                        ord,
                        performDBOperation,
                        connectionstring}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTransferOrder(System.IAsyncResult asyncResult) {
            // Finishes the call started by BeginTransferOrder and surfaces any fault from it.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/GetMachinename", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMachinename() {
            // No arguments go out, and the reply's single string comes back in slot 0; if the
            // response element is absent the value is null, which the cast passes through.
            object[] results = this.Invoke("GetMachinename", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetMachinename(System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of the machine name request; EndGetMachinename returns the string.
            return this.BeginInvoke("GetMachinename", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetMachinename(System.IAsyncResult asyncResult) {
            // Waits for completion if needed, then reads the string from slot 0 as the blocking
            // form does.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/GetCustomer", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SharedInterfaces.Customer GetCustomer(string connectionString, string id) {
            // Arguments go as connection string then id, matching the declared parameter order,
            // since the base class binds them by position.
            object[] results = this.Invoke("GetCustomer", new object[] {
                        connectionString,
                        id});
            // The server's customer element is deserialized into a Customer instance; a null
            // result passes through the cast unchanged.
            return ((SharedInterfaces.Customer)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCustomer(string connectionString, string id, System.AsyncCallback callback, object asyncState) {
            // Starts the customer lookup without blocking; EndGetCustomer retrieves the
            // deserialized Customer.
            return this.BeginInvoke("GetCustomer", new object[] {
                        connectionString,
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public SharedInterfaces.Customer EndGetCustomer(System.IAsyncResult asyncResult) {
            // Rethrows any fault from the asynchronous lookup before reading slot 0.
            object[] results = this.EndInvoke(asyncResult);
            return ((SharedInterfaces.Customer)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/GetProducts", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SharedInterfaces.Product[] GetProducts(string connectionString, bool reloadFromDatabase) {
            // The flag is sent to the server as reloadFromDatabase alongside the connection
            // string; what it changes is decided server side.
            object[] results = this.Invoke("GetProducts", new object[] {
                        connectionString,
                        reloadFromDatabase});
            // The reply's product list arrives in slot 0 as an array, so an empty list gives an
            // empty array rather than a collection type.
            return ((SharedInterfaces.Product[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProducts(string connectionString, bool reloadFromDatabase, System.AsyncCallback callback, object asyncState) {
            // Starts the product request without blocking; EndGetProducts returns the array.
            return this.BeginInvoke("GetProducts", new object[] {
                        connectionString,
                        reloadFromDatabase}, callback, asyncState);
        }
        
        /// <remarks/>
        public SharedInterfaces.Product[] EndGetProducts(System.IAsyncResult asyncResult) {
            // Completes the product request and rethrows any fault raised while it ran.
            object[] results = this.EndInvoke(asyncResult);
            return ((SharedInterfaces.Product[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/GetCustomerAsDataset", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SharedInterfaces.PerfTestDataSet GetCustomerAsDataset(string connectionString, string id) {
            // Same arguments as GetCustomer, but the reply is bound to a PerfTestDataSet instead
            // of a Customer object.
            object[] results = this.Invoke("GetCustomerAsDataset", new object[] {
                        connectionString,
                        id});
            // The cast yields the data set the serializer rebuilt from the response XML, or null
            // if none came back.
            return ((SharedInterfaces.PerfTestDataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCustomerAsDataset(string connectionString, string id, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of the data set customer lookup; finish it with
            // EndGetCustomerAsDataset.
            return this.BeginInvoke("GetCustomerAsDataset", new object[] {
                        connectionString,
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public SharedInterfaces.PerfTestDataSet EndGetCustomerAsDataset(System.IAsyncResult asyncResult) {
            // Waits for and reads the data set from slot 0 once the call completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((SharedInterfaces.PerfTestDataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/GetProductsAsDataset", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SharedInterfaces.PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase) {
            // Same inputs as GetProducts, returning the products inside a PerfTestDataSet rather
            // than an array.
            object[] results = this.Invoke("GetProductsAsDataset", new object[] {
                        connectionString,
                        reloadFromDatabase});
            return ((SharedInterfaces.PerfTestDataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductsAsDataset(string connectionString, bool reloadFromDatabase, System.AsyncCallback callback, object asyncState) {
            // Starts the data set product request; the handle belongs with
            // EndGetProductsAsDataset.
            return this.BeginInvoke("GetProductsAsDataset", new object[] {
                        connectionString,
                        reloadFromDatabase}, callback, asyncState);
        }
        
        /// <remarks/>
        public SharedInterfaces.PerfTestDataSet EndGetProductsAsDataset(System.IAsyncResult asyncResult) {
            // Completes the request and surfaces any fault before casting the result.
            object[] results = this.EndInvoke(asyncResult);
            return ((SharedInterfaces.PerfTestDataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:microsoft.com:performancesamples:2004_05_29/RunGC", RequestNamespace="urn:microsoft.com:performancesamples:2004_05_29", ResponseNamespace="urn:microsoft.com:performancesamples:2004_05_29", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RunGC() {
            // Takes no arguments and returns nothing; it blocks until the server replies.
            this.Invoke("RunGC", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRunGC(System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of RunGC; the handle must go to EndRunGC.
            return this.BeginInvoke("RunGC", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRunGC(System.IAsyncResult asyncResult) {
            // Completes the call so that any fault from RunGC is raised here.
            this.EndInvoke(asyncResult);
        }
    }
}

#pragma warning restore 1591
