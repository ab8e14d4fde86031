using UnityEngine;

/// <summary>
/// 作用：渐变效果
/// </summary>

public class FadeInOut : MonoBehaviour
{
	public Renderer _renderer;	// 渐变物体, 如果不赋值则自动寻找当前物体的渲染
	public int _start = 0;		// 起始透明度 ( 0-255 )
	public int _end   = 0;		// 结束透明度 ( 0-255 )
	public float _fadeTime = 1f;	// 渐变时间 
	public float _delay = 0f;		// 渐变延时 
	
	private float _cur = 0f;		// 当前透明度
	private float _preAdd = 0f;		// 针对c# 浮点数数问题补充
	
	private void Start()
	{
		if ( null == _renderer )
		{
			_renderer = this.gameObject.GetComponent<Renderer>();
		}

		// _cur starts from _start, in the same 0-255 scale as _end.
		_cur = _start;
	}
	
	//每帧执行，渐变效果
	private void Update ()
	{
		if ( null == _renderer || null == _renderer.material )
		{
			return ;
		}
		
		// Once _cur reaches _end the component does nothing, and the delay stops counting down.
		if ( _cur == _end ) 
		{
			return ;
		}
		
		_delay -= Time.deltaTime;
		if ( _delay > 0 )
		{
			return ;
		}
		
		// 单位时间渐变幅度
		float add = ( _end - _start ) / _fadeTime * Time.deltaTime;
		// 补充，c#浮点数处理
		add = Mathf.Abs( add ) < Mathf.Abs( _end - _cur ) ? add : ( _end - _cur );
		
		// Example: 0 to 255 over 1 s at 30 fps adds about 8.5 per frame. The last step is clamped
		// so _cur lands exactly on _end. A _fadeTime of 0 jumps straight to _end.
		_cur += add;
		
		// 获取材质颜色
		Color col = _renderer.material.color;
		// 修改颜色的 aph 属性  0 ~ 1 区间，所以这里除以 255.0f
		col.a = _cur / 255.0f;
		// 设置到材质中
		_renderer.material.color = col;
	}
}
