using UnityEngine;

public class TriggerFly : BaseTriggerBox
{
    public GameObject PathPreafab ;
    public override void Initialize()
    {
        base.Initialize();
        PathPreafab.SetActive(false);
        
        // Every TriggerFly listens to the same global event; each acts only on its own colliders.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TriggerFly, TriggerAction);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TriggerFly, TriggerAction);
    }

    private GameObject flyObj;

    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
        if (collider)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.TriggerFly, collider);
        }
    }

    void TriggerAction(object data)
    {
        if ((data as Collider) && ((Collider)data).transform.parent != transform)
        {
            return;
        }
        PathPreafab.SetActive(true);
        Collider coll = data as Collider;
        // A "Trigger" collider is re-parented to the ball and disabled; "Endcollider" detaches the
        // object stored then. The end case needs flyObj set by an earlier "Trigger".
        if (coll && coll.name == "Trigger")
        {
            coll.transform.parent = Ball.theBall.gameObject.transform;
            flyObj = coll.transform.gameObject;
            flyObj.GetComponent<Collider>().enabled = false;

        }
        else if (coll && coll.name == "Endcollider")
        {

            flyObj.transform.parent = null;

        }
    }
}
