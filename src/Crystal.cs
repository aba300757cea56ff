/*
 * A crystal pickup that, on contact with a layer 8 collider, raises CrystalCollected, shows a
 * message, plays a sound, hides its body and spawns a pooled explosion. After Cooldown seconds,
 * Update regrows the body each frame until its X scale exceeds the original. The collider is then
 * re-enabled, which ends the regrowth and allows pickup again.
 */
using UnityEngine;
using GlobalVars;

public class Crystal : MonoBehaviour 
{
    GameObject CrystalBody;
    Vector3 CrystalOriginalScale;

    Collider coll;
    [SerializeField]float Cooldown;
    [SerializeField]float GrowningSpeedd;
    float cooldownTimer;
    void Awake()
    {
        coll = GetComponent<Collider>();
        CrystalBody = transform.GetChild(0).gameObject;
        CrystalOriginalScale = CrystalBody.transform.localScale;
    }
    void Update()
    {
        if(cooldownTimer < Time.time && !coll.enabled)
        {
            RegrowCrystalBody();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 8)
        {
            EventsClass.CallCrystalCollected();
            MessagePanel.ShowMessage("Crystal +2 Sec", Color.white);
            SFXManager.PlaySFXFor(SFXtype.Crystal);
            CrystalDeactivate();      
        }
    }
    void CrystalDeactivate()
    {
        // The disabled collider blocks more pickups and is also the flag that lets Update start
        // regrowing.
        coll.enabled = false;
        CrystalBody.SetActive(false);
        // Zero scale makes the regrowth start from nothing.
        CrystalBody.transform.localScale = Vector3.zero;
        cooldownTimer = Time.time + Cooldown;
        GameObject Fire = MasterPool.Get(PrefabTypes.CrystaleExplosion);
        Fire.transform.position = transform.position;
        Fire.transform.rotation = transform.rotation;
    }
    void RegrowCrystalBody()
    {
        CrystalBody.SetActive(true);
        // Grows GrowningSpeedd units per second on all axes. Example: original X scale 1 at speed
        // 2 takes about 0.5 s. The final scale can end slightly above the original because it is
        // not clamped.
        CrystalBody.transform.localScale += Vector3.one * GrowningSpeedd * Time.deltaTime;
        if(CrystalBody.transform.localScale.x > CrystalOriginalScale.x)
        {
            coll.enabled = true;
        }
    }
}
