/*
 * Serves TrainingMapConfig_Table records, one by id or all as a list, by handing each call to a
 * TrainingMapConfig_TableModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class TrainingMapConfig_TableModel   
       {
          
          /// <summary>
          /// Created with the model, so instances do not share one impl.
          /// </summary>
          private  TrainingMapConfig_TableModelImpl modelImpl = new TrainingMapConfig_TableModelImpl();
          public   TrainingMapConfig_Table GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<TrainingMapConfig_Table> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
