/*
 * Sends a NavMeshAgent wandering. Whenever the agent is within its stopping distance, a random
 * point within range of centrePoint is snapped to the nav mesh and set as the next destination.
 */
using UnityEngine;
using UnityEngine.AI;
public partial class RandomMovement : MonoBehaviour
{
    private void Start()
    {
        this.agent = base.GetComponent<NavMeshAgent>();
    }
    private void Update()
    {
        if(this.agent.remainingDistance > this.agent.stoppingDistance)
        {
            return;
        }
        Vector3 point;
        if(this.RandomPoint(this.centrePoint.position, this.range, out point))
        {
            Debug.DrawRay(point, Vector3.up, Color.blue, 1f);
            this.agent.SetDestination(point);
        }
    }
    private bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        Vector3 randomPoint = center + Random.insideUnitSphere * range;
        NavMeshHit navMeshHit;
        // Accepts only mesh positions within 1 unit of the random point. On a miss, Update tries
        // again next frame.
        if(NavMesh.SamplePosition(randomPoint, out navMeshHit, 1f, NavMesh.AllAreas))
        {
            result = navMeshHit.position;
            return true;
        }
        result = Vector3.zero;
        return false;
    }
    private NavMeshAgent agent;
    public float range;
    public Transform centrePoint;
}
