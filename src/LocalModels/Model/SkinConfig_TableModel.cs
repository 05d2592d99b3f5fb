/*
 * Looks up SkinConfig_Table records by id or lists them all, delegating both calls to a
 * SkinConfig_TableModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class SkinConfig_TableModel   
       {
          
          /// <summary>
          /// Each model instance owns a separate impl object.
          /// </summary>
          private  SkinConfig_TableModelImpl modelImpl = new SkinConfig_TableModelImpl();
          public   SkinConfig_Table GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<SkinConfig_Table> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
