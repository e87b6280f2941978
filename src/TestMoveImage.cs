/*
 * Makes a UI element trail the pointer during a drag with eased, speed-limited motion. OnBeginDrag
 * snapshots the element's anchoredPosition and converts the press point into the parent's local
 * space, using it as both start and target. OnDrag and OnEndDrag only move the target. Each frame
 * Update moves a relative offset toward (target − start) and places the element at the snapshot
 * plus that offset, so the element moves as far as the pointer did, in parent units.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 注：此功能脚本不支持对 Transform 进行缩放及旋转，否则会导致预制对象位置存在偏差得到错误结果！ 若需要支持缩放及旋转，自行修改此脚本
/// </summary>
public class TestMoveImage : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private RectTransform _parentRectTransform; // 父级RectTransform组件
	private RectTransform _rectTransform;  // 挂载对象的RectTransform组件
	/// <summary>
	/// Divisor for the per-frame step: each frame covers remaining gap / _timeStepLen * deltaTime,
	/// so with 1 the gap shrinks exponentially rather than linearly.
	/// </summary>
	private float _timeStepLen = 1f;
	private bool _isFollowPoint;  // 是否开启跟随效果
	[SerializeField]
	private bool _isStopImmediately; // 松手是否限制立刻移动
	private Vector2 _myStartPos;   // 初始时挂载者的坐标 
	private Vector2 _startPos;    // 起始的坐标
	private Vector2 _endPos;     // 结束的坐标
	[SerializeField]
	private float _maxMoveSpeed = 750f;   // 坐标移动对应的最大移速
	[SerializeField]
	private float _minMoveSpeed = 10f;   // 坐标移动对应的最小移速

	private Vector2 _curRelativelyMoveDis;  // 当前对应于原始坐标点的相对位置
	/// <summary>
	/// Set once the gap first exceeds one frame of minimum movement; only after that may Update
	/// snap straight onto the target.
	/// </summary>
	private bool _beginDisCheck;    // 用于检测结束前的最小检测距离，避免某些区域抖动

	private void Awake()
	{
		_parentRectTransform = transform.parent as RectTransform;
		// Without a parent RectTransform, OnBeginDrag returns early and following never starts.
		if (_parentRectTransform == null)
		{
			Debug.LogError("当前使用此脚本对象必须包含RectTransform组件！");
		}
		_rectTransform = transform as RectTransform;

	}

	private void Update()
	{
		//判定是否需要开启图像跟随功能
		if (!_isFollowPoint) {
			return;
		}
		//计算下一帧结束后到达的目地坐标及目前与目标坐标的距离
		var nextEndPos = _startPos + _curRelativelyMoveDis;
		float tempDis = Vector2.Distance(nextEndPos, _endPos);

		//结束前的最小检测距离，避免某些区域抖动
		if (_beginDisCheck && _minMoveSpeed * Time.deltaTime > tempDis) {
			_curRelativelyMoveDis = _endPos - _startPos;
		}
		else {
			if (!_beginDisCheck && _minMoveSpeed * Time.deltaTime < tempDis) {
				_beginDisCheck = true;
			}
			//计算出当前位置和终点坐标的偏移值
			Vector2 tempVect2 = Vector2.zero;
			if (Mathf.Abs(_endPos.x - nextEndPos.x) > 0) {
				tempVect2.x = (_endPos.x - nextEndPos.x) / _timeStepLen * Time.deltaTime;
			}
			if (Mathf.Abs(_endPos.y - nextEndPos.y) > 0) {
				tempVect2.y = (_endPos.y - nextEndPos.y) / _timeStepLen * Time.deltaTime;
			}
			//判定是否超过周期内的最大移动速度限制，或者小于最小速度限制
			if (Mathf.Abs(tempVect2.magnitude) > 0) {
				if (tempVect2.magnitude > _maxMoveSpeed * Time.deltaTime) {
					tempVect2 *= _maxMoveSpeed * Time.deltaTime / tempVect2.magnitude;
				}
				if (tempVect2.magnitude < _minMoveSpeed * Time.deltaTime) {
					tempVect2 *= _minMoveSpeed * Time.deltaTime / tempVect2.magnitude;
				}
			}
			//设置出下一帧对应的相对偏移值
			_curRelativelyMoveDis += tempVect2;
		}
		//应用至当前对象
		_rectTransform.anchoredPosition = _myStartPos + _curRelativelyMoveDis;
	}

	/// <summary>
	/// 重置相关数据，以进行下一次的操作
	/// </summary>
	private void Reset()
	{
		// Takes the element's current position as the new base, so a new drag continues from
		// wherever the previous one left it.
		_myStartPos = _rectTransform.anchoredPosition;
		_startPos = Vector2.zero;
		_curRelativelyMoveDis = Vector2.zero;
		_endPos = Vector2.zero;
		_beginDisCheck = false;
	}


	public void OnBeginDrag(PointerEventData eventData)
	{
		if (_parentRectTransform == null) {
			return;
		}
		//初始化数据
		Reset();
		//计算出当局世界坐标在父对象中的坐标位置
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_parentRectTransform, eventData.position, eventData.enterEventCamera, out _startPos);
		//确认起始坐标
		_endPos.x = _startPos.x;
		_endPos.y = _startPos.y;
		//将状态处理为跟随
		_isFollowPoint = true;
	}

	/// <summary>
	/// 拖动屏幕的动作所开始呼叫的函数
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		UpdateEndPos(eventData.position, eventData.enterEventCamera);
	}
	/// <summary>
	/// 完成拖动屏幕的动作所开始呼叫的函数
	/// </summary>
	public void OnEndDrag(PointerEventData eventData)
	{
		UpdateEndPos(eventData.position, eventData.enterEventCamera);
		// When this is off, following continues after release until Update reaches the last
		// target.
		if (_isStopImmediately) {
			_isFollowPoint = false;
			// Reset after stopping rebases the snapshot at the current position, dropping any
			// remaining offset.
			Reset();
		}
	}

	/// <summary>
	/// 更新终点坐标，进行当前期望的数据设置
	/// </summary>
	private void UpdateEndPos(Vector2 worldPos, Camera absCamera)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_parentRectTransform, worldPos, absCamera, out _endPos);
	}
}
