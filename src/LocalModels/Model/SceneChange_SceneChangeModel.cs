/*
 * Serves SceneChange_SceneChange records, one by id or all as a list, by passing each call
 * straight to a SceneChange_SceneChangeModelImpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class SceneChange_SceneChangeModel   
       {
          
          /// <summary>
          /// Created with the model, so every instance holds a separate impl.
          /// </summary>
          private  SceneChange_SceneChangeModelImpl modelImpl = new SceneChange_SceneChangeModelImpl();
          public   SceneChange_SceneChange GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<SceneChange_SceneChange> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
