/*
 * Chase target that picks, among points given in the target transform's local space, the one
 * currently nearest the chaser. Each point is converted to world space with the target's current
 * transform, so the choice follows both objects as they move.
 */
using UnityEngine;



public class TransformNearPointChasable : IChasable {
    public readonly Transform targetTransform;
    public readonly Transform chaserTransform;

    public readonly Vector3[] points;
    /// <summary>
    /// 計算の頻度
    /// </summary>
    public float updateInterval = 0.1f;

    float _lastUpdateTime;
    Vector3 _mostNearPoint;

    public TransformNearPointChasable(Transform targetTransform, Transform chaserTransform, params Vector3[] points) {
        this.targetTransform = targetTransform;
        this.chaserTransform = chaserTransform;
        this.points = points;
    }

    public Vector3 chasePosition {
        get {
            if(_lastUpdateTime > Time.time + updateInterval) {
                // 前回の情報を使用
                return _mostNearPoint;
            }
            _lastUpdateTime = Time.time;

            Vector3 mostNearPoint = Vector3.zero;
            float nearDistance = float.MaxValue;

            foreach(var localpoint in points) {
                Vector3 point = targetTransform.TransformPoint(localpoint);
                float distance = Vector3.Distance(point, chaserTransform.position);
                // Only strictly farther points are skipped, so on a tie the later point in the
                // array wins. With no points, the result is the zero vector.
                if(distance > nearDistance) {
                    continue;
                }
                mostNearPoint = point;
                nearDistance = distance;
            }

            _mostNearPoint = mostNearPoint;
            return _mostNearPoint;
        }
    }
}
