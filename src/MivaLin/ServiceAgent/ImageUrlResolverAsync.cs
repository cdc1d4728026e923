using Shared;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {

    /**
     * It is important to understand the relation between the resolver and his action handler holder -
     * Each action handler is a different way to retrieve the picture URL.
     * This might demand a different parameters (probably different type of it) so we don't want to pass all paraneters.
     *   Each action handler will have its own initialization method which needs some sort of provider with the specific parameters
     *   So what is the Task holder?
     *      This is the hook that will enable the resolver to control the excecution flow:
     *      * The resolver will get the item's/item-group's details
     *      * The resolver will init the action handler with the item details that are needed for the excecution flow
     *      * The resolver will be able to activate the interface that simply delegates the excecution (Fire and forget) and excpects a response only when it is completed 
     *      * He will excpect the image URL at the complete method
     * 
     **/
    public abstract class ImageUrlResolverAsync : ImageUrlResolverByBarcodeGoogleStorage {

        /*
         *  Image URLs that were already retrieved, kept by item parameter
         *  so the same URL is not fetched again.
         *  
         **/
        private Dictionary<string, string> imagesUrls;
        /*
         *  We are keeping track what is the current execution happening so we will not execute the same action multiple times, 
         *  this to make the network and retrieving path exceution faster, 
         *  this is needed for a scenario when 3 compontents are needed to generate a page the process of retrieving the image path 
         *  doesn't occur 3 times but one. 
         * */
        private List<string> fatchingImageUrls;

        /// <summary>
        /// Both collections live per resolver instance, so the cache and the in-flight set are not
        /// shared between instances.
        /// </summary>
        public ImageUrlResolverAsync() {
            this.imagesUrls = new Dictionary<string, string>();
            this.fatchingImageUrls = new List<string>(); 
        }

        /// <summary>
        /// completion receives "" when there is no item parameter and the cached URL when one is
        /// known. It receives null when a fetch for the same item is already running; that caller
        /// gets no later URL. Otherwise it receives the fetched URL.
        /// </summary>
        public override void GetImageURL(IProductParamsProvider productParamsProvider, Action<string> completion) {
            string itemParam = this.getItemParam(productParamsProvider);
            if (itemParam == null) {
                completion("");
                return;
            }
            // This cache read happens under the cache's own lock. Entries are only ever added, never
            // replaced.
            string cachedUrl;
            bool isCached;
            lock (this.imagesUrls)
            {
                isCached = this.imagesUrls.TryGetValue(itemParam, out cachedUrl);
            }
            if (isCached)
            {
                //Image URL already retrived
                completion(cachedUrl);
                return;
            }
            // Checking and adding under one lock keeps two callers from both starting a fetch for
            // the same item.
            lock (this.fatchingImageUrls) {
                if (this.fatchingImageUrls.Contains(itemParam)) {
                    //The image URL is already been fatched
                    completion(null);
                    return;
                }
                this.fatchingImageUrls.Add(itemParam);
            }
            /*We will make the local cache impl override the same general func we have in the light hitting the server or reading from a storage*/
            this.executeActionHandlerAsync(productParamsProvider, completion);
        }

         /// <summary>
         /// async void, so the caller cannot await this method or see its exceptions. The result
         /// arrives only through completion.
         /// </summary>
         protected virtual async void executeActionHandlerAsync(IProductParamsProvider productParamsProvider, Action<string> completion)
         {
            string itemParam = this.getItemParam(productParamsProvider);
            string url = null;
            try
            {
                IGetItemImageUrlActionHandler getItemImageUrlActionHandler = SmartResolver.GetInstance<IGetItemImageUrlActionHandler>();
                getItemImageUrlActionHandler.Initialize(itemParam);
                url = await getItemImageUrlActionHandler.ExecuteAsync();
                //Just for storage id importent for server 
                url = this.manipulateUrl(url);
            }
            catch (Exception)
            {
                url = null;
            }
            // Null or empty URLs are not cached, so a later call tries the fetch again.
            lock (this.imagesUrls)
            {
                if (this.imagesUrls.ContainsKey(itemParam) == false && !String.IsNullOrEmpty(url))
                {
                    //valid result is being added
                    this.imagesUrls.Add(itemParam, url);
                }
            }
            lock (this.fatchingImageUrls)
            {
                // The item is removed only after caching, so the next caller hits the cache rather
                // than starting a new fetch.
                this.fatchingImageUrls.Remove(itemParam);
            }
            completion(url);
         }


         protected abstract string getItemParam(IProductParamsProvider productParamsProvider);
         protected abstract string manipulateUrl(string url);

    }
}
