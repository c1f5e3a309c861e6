Shader "Card Shader" {
	Properties {
		_MainTex ("Sprite", 2D) = "white" {}
	}
	SubShader {
		Tags { "Queue"="Transparent" }
		Cull Off
		Blend SrcAlpha OneMinusSrcAlpha
		Pass {
			SetTexture [_MainTex] { combine texture }
		}
	}
}
