/*
 * App start that reports itself as already started and performs no navigation, so nothing is
 * launched automatically.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace Shared
{
    public class CustomAppStart : IMvxAppStart
    {
        public CustomAppStart()
        {
        }

        public bool IsStarted
        {
           get
           {
               return true;
   	        }
	    }

	    public void ResetStart()
	    {
	        
	    }

	    public void Start(object hint = null)
	    {

	    }

	    public async Task StartAsync(object hint = null)
	    {
	        // Runs the empty Start on the thread pool, so the returned task finishes almost at
	        // once.
	        await Task.Run(() => Start(hint));
	    }
    }
}
