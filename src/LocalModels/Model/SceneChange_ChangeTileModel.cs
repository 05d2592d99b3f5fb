/*
 * Serves SceneChange_ChangeTile records, one by id or all as a list, by passing both calls to a
 * SceneChange_ChangeTileModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class SceneChange_ChangeTileModel   
       {
          
          /// <summary>
          /// Each model instance creates and keeps its own impl object.
          /// </summary>
          private  SceneChange_ChangeTileModelImpl modelImpl = new SceneChange_ChangeTileModelImpl();
          public   SceneChange_ChangeTile GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<SceneChange_ChangeTile> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
