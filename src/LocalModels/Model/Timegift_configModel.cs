/*
 * Gives Timegift_config records by id or as a full list, forwarding both calls to a
 * Timegift_configModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class Timegift_configModel   
       {
          
          /// <summary>
          /// Each model instance holds its own impl object.
          /// </summary>
          private  Timegift_configModelImpl modelImpl = new Timegift_configModelImpl();
          public   Timegift_config GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<Timegift_config> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
