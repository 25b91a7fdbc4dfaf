/*
 * At Start, stretches this node's X scale by how much wider the screen is than 1920x1080. The
 * camera's longer side counts as width in either orientation, and the ratio is
 * (width/height)/(1920/1080), so 2400x1080 gives 1.25. With SCALE_X false, X changes only when
 * that ratio exceeds 1. Y and Z keep their values.
 */
using UnityEngine;

public class UINodeAdaptation : MonoBehaviour
{
    /// <summary>
    /// 拉伸控制
    /// FALSE 仅当跨度大于图片时才在X方向上放大
    /// TURE  X方向上始终按屏幕比例缩放
    /// </summary>
    public bool SCALE_X = true;
    /// <summary>
    /// 图片大小
    /// </summary>
    public static Vector2 imageVec = new Vector2(1920f, 1080f);
    /// <summary>
    /// 系统检测
    /// </summary>
    void Start()
    {
        //查找相机
        Camera _camera = transform.root.GetComponentInChildren<Camera>();
        //获取UIRoot
        UIRoot _uiRoot = transform.root.GetComponent<UIRoot>();
        //获取自身大小
        Vector3 _vec = transform.localScale;

        Debug.Log("_camera.pixHight = " + _camera.pixelHeight);
        Debug.Log("_camera.pixWidth = " + _camera.pixelWidth);

        Vector2 _vecAcitve = new Vector2(imageVec.x, imageVec.y);

        if (_camera.pixelWidth > _camera.pixelHeight) {
            _vecAcitve.x = _camera.pixelWidth;
            _vecAcitve.y = _camera.pixelHeight;
        } else {
            _vecAcitve.x = _camera.pixelHeight;
            _vecAcitve.y = _camera.pixelWidth;
        }


        float _activeScale = _vecAcitve.y / _uiRoot.activeHeight;
        float _imageScaleX = _vecAcitve.x * imageVec.y / (_vecAcitve.y * imageVec.x);

        //X方向上使用缩放
        //仅当跨度大于图片的时候才进行放大
        if (SCALE_X) {
            _vec.x = _imageScaleX;
        } else {
            if (_imageScaleX > 1.0f) {
                _vec.x = _imageScaleX;
            }
        }
        transform.localScale = _vec;
    }

}
