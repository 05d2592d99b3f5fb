/*
 * Reads the SceneChange_ChangeScene table by int id or as a whole list. Both calls pass unchanged
 * to the implementation object created along with each instance of this model.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class SceneChange_ChangeSceneModel   
       {
          
          private  SceneChange_ChangeSceneModelImpl modelImpl = new SceneChange_ChangeSceneModelImpl();
          public   SceneChange_ChangeScene GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<SceneChange_ChangeScene> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
