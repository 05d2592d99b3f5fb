/*
 * Reads the LevelUp_LevelUp table by int id or as a whole list. Both calls pass straight through
 * to the implementation object this model creates when it is constructed.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class LevelUp_LevelUpModel   
       {
          
          private  LevelUp_LevelUpModelImpl modelImpl = new LevelUp_LevelUpModelImpl();
          public   LevelUp_LevelUp GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<LevelUp_LevelUp> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
