/*
 * Holds the GLSL source for the lit model shaders. The vertex stage moves positions and normals
 * into eye space. The fragment stage adds an ambient color to diffuse and specular terms from four
 * point lights that share one light color.
 */
namespace MiviNor.ThreeDCore
{
    static partial class Shaders
    {
        public static class Model
        {
            /// <summary>
            /// Outputs the clip-space position from matrixMvp. It passes the eye-space position
            /// (from matrixMv) and the normal (from matrixNorm, normalized) to the fragment stage,
            /// so the light positions must be given in that same eye space.
            /// </summary>
            public const string Vertex = @"
attribute vec4 vertexPos;     // Per-vertex position information we will pass in.
attribute vec4 vertexNorm;       // Per-vertex normal information we will pass in.

uniform mat4 matrixMv;       // A constant representing the combined model/view matrix.
uniform mat4 matrixMvp;      // A constant representing the combined model/view/projection matrix.
uniform mat4 matrixNorm;
 
varying vec3 v_Position;       // This will be passed into the fragment shader.
varying vec3 v_Normal;         // This will be passed into the fragment shader.
 
// The entry point for our vertex shader.
void main(void)
{
    v_Position = vec3( matrixMv * vertexPos );
    v_Normal = vec3( normalize( matrixNorm * vertexNorm ));
    gl_Position = matrixMvp * vertexPos;
}
";

            /// <summary>
            /// Lights each fragment with Lambert diffuse plus Phong specular, treating the eye as
            /// the origin. The specular term is computed only when the surface faces the light, and
            /// it is scaled by 1 - (1 - cos)^2: cos 1 gives 1, cos 0.5 gives 0.75, and cos 0.1
            /// gives 0.19. The summed color is written without clamping.
            /// </summary>
            public const string Fragment = @"
precision mediump float;       // Set the default precision to medium. We don't need as high of a
                               // precision in the fragment shader.
uniform vec4 ambientColor;
uniform vec4 diffuseColor;
uniform vec4 specularColor;
uniform float specularPower;

uniform vec4 lightColor;
uniform vec3 lightPosition1;
uniform vec3 lightPosition2;
uniform vec3 lightPosition3;
uniform vec3 lightPosition4;

varying vec3 v_Position;       // Interpolated position for this fragment.
varying vec3 v_Normal;         // Interpolated normal for this fragment.

vec4 light( vec3 lightPos )
{
    vec3 normal = normalize( v_Normal );                         // always renormalize! all kinds of weird stuff happen otherwise.
    vec3 to_light = normalize( lightPos - v_Position );          // direction from surface to light
	vec3 to_eye = normalize( -v_Position );                      // direction from surface to eye
    vec3 reflected = normalize( reflect( -to_light, normal ));   // direction of reflected light (first argument is direction from light to surface)

	float cos_light_fall = max( dot( to_light, normal ), 0.0 );
	vec4 diffuse = lightColor * diffuseColor * cos_light_fall;

    vec4 spec = vec4( 0.0 );
    if ( cos_light_fall > 0.0 )
    {
        float cos_refl_eye = max( dot( reflected, to_eye ), 0.0);
        float clamp_factor = 1. - pow( 1. - cos_light_fall, 2. );  // makes specular highlights soft on shadow edges
		spec = clamp( lightColor * specularColor * pow( cos_refl_eye, specularPower ), 0.0, 1.0 ) * clamp_factor;
    }
	
	return diffuse + spec;
}

// The entry point for our fragment shader.
void main (void)
{
    vec4 color = ambientColor;
	color += light( lightPosition1 );
	color += light( lightPosition2 );
	color += light( lightPosition3 );
	color += light( lightPosition4 );
	
    gl_FragColor = color;
}
";
        }
    }
}
