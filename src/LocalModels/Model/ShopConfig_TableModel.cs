/*
 * Looks up ShopConfig_Table records by id or returns all of them, passing each request on to a
 * ShopConfig_TableModelmpl.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace  LocalModels.Model
   {
        public   class ShopConfig_TableModel   
       {
          
          /// <summary>
          /// One impl per model instance, created at construction.
          /// </summary>
          private  ShopConfig_TableModelmpl modelImpl = new ShopConfig_TableModelmpl();
          public   ShopConfig_Table GetElementById(	int    id) {
            return modelImpl.GetElementById (id);
          }
          
		  public IList<ShopConfig_Table> GetAllElements() {
		    return modelImpl.GetAllElement ();
		  }
       }
   }
