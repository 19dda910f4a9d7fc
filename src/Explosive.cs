using UnityEngine;

[System.Serializable]
public class Explosive : MonoBehaviour {
 public float blastRadius = 0;
 public float blastPower = 0;
 public bool blastDestroysObject = false;
 public GameObject explosionMesh = null;
 public bool explodesOnSpawn = false;
 float distanceForBarrelExplosion = 20;

 public void Start () {
   if(explodesOnSpawn)
    HitWithRocket();
 }
 public void Update () {

 }

 public void HitWithRocket (){
     // Explosion force, radius and power must be tweaked to fit your game scale
     Instantiate(explosionMesh, transform.position, Quaternion.identity);
     Vector3 explosionPos = transform.position;
     Collider[] colliders = Physics.OverlapSphere(explosionPos, blastRadius);
     foreach (Collider hit in colliders) {
         if (!hit)
             continue;
         if (hit.rigidbody) {
             // The upwards modifier of 3 shifts the force origin down so objects are thrown
             // upward.
             hit.rigidbody.AddExplosionForce(blastPower, explosionPos, blastRadius, 3.0F);
             // Distance is measured to the rigidbody's position, not the collider, and every
             // script on the hit object with an ExplosionNear method receives it, except this
             // explosive's own.
             if (hit.gameObject != gameObject) hit.SendMessage("ExplosionNear", Vector3.Distance(hit.rigidbody.position, explosionPos), SendMessageOptions.DontRequireReceiver);
         }
     }
     if (blastDestroysObject) {
         // Destroy takes effect after the current frame.
         Destroy(gameObject);

     }
 }

 public void ExplosionNear (float distance) {
   // The threshold of 20 is compared against the reported distance, whatever this object's own
   // blast radius.
   if(distance < distanceForBarrelExplosion) {
     Instantiate(explosionMesh, transform.position, Quaternion.identity);
     Vector3 explosionPos = transform.position;
     Collider[] colliders = Physics.OverlapSphere(explosionPos, blastRadius);
     foreach (Collider hit in colliders) {
         if (!hit)
             continue;

         if (hit.rigidbody) {
             // This blast only pushes and sends no ExplosionNear, so a chained explosion never
             // sets off further explosives.
             hit.rigidbody.AddExplosionForce(blastPower, explosionPos, blastRadius, 3.0F);
         }
     }
     if (blastDestroysObject) {
         Destroy(gameObject);
     }
   }
 }
}
