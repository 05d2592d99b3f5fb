/*
 * Gives Timegift_Time records by id or as a full list, forwarding both calls to a
 * Timegift_TimeModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class Timegift_TimeModel   
       {
          
          /// <summary>
          /// Created with the model, one per instance.
          /// </summary>
          private  Timegift_TimeModelImpl modelImpl = new Timegift_TimeModelImpl();
          public   Timegift_Time GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<Timegift_Time> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
