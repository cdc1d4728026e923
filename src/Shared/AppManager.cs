/*
 * Process-wide singleton holding a string-keyed bag of arbitrary objects that other code can set
 * and read.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
	public class AppManager
	{
		public static AppManager instance = new AppManager();
        Dictionary<string, object> AdditionalAttributes = new Dictionary<string, object>();

		private AppManager()
		{
		}

       
        public void initializeMvxApplication(Android.Content.Context applicationContext)
	    {
        }

        /// <summary>
        /// Adding an existing key replaces its value instead of throwing the duplicate-key error
        /// that Add would raise.
        /// </summary>
        public void AddObjectToAdditionalAttributes(string key, object value)
        {
            if (AdditionalAttributes.ContainsKey(key))
            {
                AdditionalAttributes[key] = value;
                return;
            }

            AdditionalAttributes.Add(key, value);

        }

        /// <summary>
        /// A missing key returns a boxed false, not null, so the bool reader below gets false for
        /// it.
        /// </summary>
        public object GetObjectFromAdditionalAttributes(string key)
        {
            if (AdditionalAttributes.ContainsKey(key))
            {
                return AdditionalAttributes[key];
            }

            return false;
        }

        /// <summary>
        /// Parses the stored value's ToString text, so true, "true" and "True" give true; false, a
        /// missing key, or any value that isn't a bool text leaves the result false.
        /// </summary>
        public bool GetBoolFromAdditionalAttributes(string key)
        {
            var returnValue = false;

            Boolean.TryParse((GetObjectFromAdditionalAttributes(key)).ToString(), out returnValue);

            return returnValue;
        }
    }
}
