/*
 * Reads the SceneChange_ChangeSkyBox table by int id or as a whole list. Both calls pass unchanged
 * to the implementation object created along with each instance of this model.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class SceneChange_ChangeSkyBoxModel   
       {
          
          private  SceneChange_ChangeSkyBoxModelImpl modelImpl = new SceneChange_ChangeSkyBoxModelImpl();
          public   SceneChange_ChangeSkyBox GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<SceneChange_ChangeSkyBox> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
