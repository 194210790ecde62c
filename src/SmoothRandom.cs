using UnityEngine;

public class SmoothRandom
{
	// Returns a smoothly varying random value between (-1, 1) (inclusive)
	// Rate of change is controlled by a "speed" parameter
	// Essentially we are just scrolling through a long 1D Perlin noise texture
	//从1D柏林噪音纹理中取出一些数值
	private static FractalNoise s_Noise;
	
	//随机以固定的速度获取一个向量
	public static Vector3 GetVector3 (float speed)
	{
		float x = Time.time * 0.01f * speed;
		//Time.Time返回从游戏开始的秒数
		//调用随机函数，HybridMultifractal函数是用来得到1D柏林噪音纹理转化为3D的数值
		return new Vector3(Get().HybridMultifractal(x, 15.73f, 0.58f),
						   Get().HybridMultifractal(x, 63.94f, 0.58f),
						   Get ().HybridMultifractal(x, 0.2f, 0.58f));
	}
	
	//随机获取一个常数值
	public static float Get (float speed)
	{
		float x = Time.time * 0.01f * speed;
		
		// The total time scale is 0.0001; for example, speed 100 at 10 s samples x = 0.1.
		return Get().HybridMultifractal(x * 0.01f, 15.7f, 0.65f);
	}
	
	//FractalNoise函数创建一个s_Noise对象，用于生成3D噪声函数
	private static FractalNoise Get ()
	{
		// The noise object is built once on first use and shared by all callers.
		if (s_Noise == null) {
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}
		
		return s_Noise;
	}
}
