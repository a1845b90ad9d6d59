/*
 * Runs LeanTween animations for UI and scene objects from one instance that persists across scene
 * loads. It offers straight moves, two-leg moves, decaying shakes, staggered child moves and an
 * orthographic camera zoom. In a two-leg move the object first swings to a point computed by
 * GetDirectionValue and then settles on the target. Most methods end by calling ActCancel on the
 * target from a completion callback, which clears every tween still attached to that object,
 * including looping ones. The fields m_Time, m_Delay, m_Distance and m_Type shape the shared first
 * leg, so changing them changes ActMoveUP, ActMoveDW, ActMoveLT, ActMoveRT and the test variants
 * together.
 */
using UnityEngine;

public class CSActTweenManager : TSingleton<CSActTweenManager>
{
    
    /// <summary>
    /// Pause between the first and second legs of a two-leg move; at 0 the second leg starts as
    /// soon as the first completes.
    /// </summary>
    private float m_Delay = 0f;
    /// <summary>
    /// Size of the first-leg swing before GetDirectionValue scales it.
    /// </summary>
    private float m_Distance = 30.0f;
    /// <summary>
    /// Duration in seconds of the first leg of every two-leg move; the caller's a_Time applies only
    /// to the second leg.
    /// </summary>
    private float m_Time = 0.3f;

    /// <summary>
    /// Ease of the first leg in ActMoveDW, ActMoveLT and ActMoveRT; ActMoveUP and the test variants
    /// take the first-leg ease from the caller instead.
    /// </summary>
    private LeanTweenType m_Type = LeanTweenType.linear;
    
	protected override void Awake()
    {
		
        // FindObjectsOfType also counts this object, so a result above one means another instance
        // already exists. In that case this duplicate is destroyed before it can be marked to
        // survive scene loads.
        if (Object.FindObjectsOfType<CSActTweenManager>().Length > 1)
        {
            Object.Destroy(gameObject);
            return;
        }
        Object.DontDestroyOnLoad(gameObject);
	}
    
	/// <summary>
	/// LeanTween.cancel with a GameObject stops every tween on that object, not just one. That is
	/// why calling it from a completion callback also ends looping tweens such as the shakes.
	/// </summary>
	public void ActCancel(GameObject a_Target)
    {
        LeanTween.cancel(a_Target);
    }

    public void ActMoveY(GameObject a_Target, float a_PosY, float a_Time, float a_Delay)
    {
		// Cancelling first lets a new call replace a move still in progress instead of two tweens
		// fighting over the same position.
		ActCancel( a_Target );
		LeanTween.moveLocalY(a_Target.gameObject, a_PosY, a_Time).setDelay(a_Delay).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
		{
			this.ActCancel(a_Target);	
		});
    } 

    /// <summary>
    /// a_IsLocal picks between moving the local position relative to the parent and moving the
    /// world position; a_Pos is an absolute destination in that space, not an offset.
    /// </summary>
    public void ActMove(GameObject a_Target, Vector3 a_Pos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        ActCancel(a_Target);

        if (a_IsLocal == true)
        {
            LeanTween.moveLocal(a_Target, a_Pos, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);
                });
        } 
        else
        {
            LeanTween.move(a_Target, a_Pos, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);
            });
        }
    }

    /// <summary>
    /// In local space the object first goes to the absolute local Y returned by GetDirectionValue
    /// over m_Time with a_StartType, then to a_PosTo over a_Time with a_EndedType. For a_PosTo =
    /// 100 that is Y = -30, then Y = 100, so it dips before rising.
    /// </summary>
    public void ActMoveUP(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_StartType = LeanTweenType.linear, LeanTweenType a_EndedType = LeanTweenType.linear)
    {       
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);
        if (a_IsLocal == true)
        {
            LeanTween.moveLocalY(a_Target, uValue, m_Time).setDelay(a_Delay).setEase(a_StartType).setOnComplete(() =>
            {
                LeanTween.moveLocalY(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_EndedType).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);

                });
            });
        } 
        else
        {
            // In world space both destinations are offsets from the Y the object has when the call
            // is made, captured now rather than when the legs run. For a_PosTo = 20 the first leg
            // goes to start Y - 60 and the second to start Y + 20.
            Vector3 multiVec = a_Target.transform.position;
            Vector3 firstPos = new Vector3(multiVec.x, a_Target.transform.position.y + uValue, a_Target.transform.position.z);
            Vector3 secondPos = new Vector3(a_Target.transform.position.x, a_Target.transform.position.y + a_PosTo, a_Target.transform.position.z);

            LeanTween.move(a_Target, firstPos, m_Time).setDelay(a_Delay).setEase(a_StartType).setOnComplete(() =>
            {
                LeanTween.move(a_Target, secondPos, a_Time).setDelay(m_Delay).setEase(a_EndedType).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);

                });
            });
        }
    }

    public void ActMoveDW(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);
        if (a_IsLocal == true)
        {
            // Mirror of the local ActMoveUP path: both destinations are negated, so a_PosTo = 100
            // first rises to local Y = 30 and then drops to Y = -100. The first leg uses m_Type
            // rather than a caller ease.
            LeanTween.moveLocalY(a_Target, -uValue, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(() =>
            {
                LeanTween.moveLocalY(a_Target, -a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);

                });
            });
        } 
    }

    /// <summary>
    /// Horizontal version of ActMoveDW: destinations are negated on X, so a_PosTo = 100 swings to
    /// local X = 30 and then ends at X = -100.
    /// </summary>
    public void ActMoveLT(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);
        if(a_IsLocal == true)
        {
            LeanTween.moveLocalX(a_Target, -uValue, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(() =>
            {
                LeanTween.moveLocalX(a_Target, -a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);
                });
            });
        }
    }

    /// <summary>
    /// Horizontal version of the local ActMoveUP path without negation: a_PosTo = 100 first goes to
    /// local X = -30, then to X = 100.
    /// </summary>
    public void ActMoveRT(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);

        if(a_IsLocal == true)
        {
            LeanTween.moveLocalX(a_Target, uValue, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(() =>
            {                
                LeanTween.moveLocalX(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(() =>
                {
                    this.ActCancel(a_Target);
                });
            });
        }
    }

    /// <summary>
    /// Sample coordinate for the Perlin noise that sets the shake amplitude in ActShake.
    /// </summary>
    private float jumpIter = 9.5f;

    public void ActShake(GameObject a_Target, float period = 0.42f, float a_Time = 1.6f)
    {
        // Mathf.PerlinNoise returns roughly 0 to 1, so the factor is a rotation of up to about ten
        // degrees.
        float noise = Mathf.PerlinNoise(jumpIter, 0) * 10;
        float factor = noise * 1f;

        float shake_moment = 0.42f;
        float jump_time = 1.6f;
        shake_moment = period;
        jump_time = a_Time;

        // An endlessly repeating easeShake rotation around the local Z axis with amplitude factor,
        // each cycle lasting shake_moment seconds; it never ends on its own.
        var shakeTween = LeanTween.rotateAroundLocal(a_Target, Vector3.forward, factor, shake_moment).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(-1);
        // This value tween lowers the shake tween's target from factor to 0 over jump_time, so the
        // shake fades out. Its completion cancels all tweens on the target, which is what stops
        // the endless shake.
        LeanTween.value(a_Target, factor, 0, jump_time).setEase(LeanTweenType.easeOutQuad).setOnUpdate((float val) =>
        {
            shakeTween.setTo(Vector3.right * val);
        }).setOnComplete(() =>
        {
            ActCancel(a_Target);
        });
    }

    public void ActShakeY(GameObject a_Target, float a_PosY, float a_Time, float a_Delay)
    {
        ActCancel(a_Target);

        float tmpPos = a_Target.transform.localPosition.y;

        int loopCount = 5;
        // The curve runs 0, 1, -1, 0, so each cycle moves the object to a_PosY above its start,
        // then a_PosY below, then back. With a_Time = 1, each of the five cycles lasts 0.2
        // seconds.
        AnimationCurve curve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(0.25f, 1.0f), new Keyframe(0.75f, -1.0f), new Keyframe(1.0f, 0.0f));

        LeanTween.moveLocalY(a_Target, (tmpPos + a_PosY), a_Time / loopCount ).setEase(curve).setRepeat(loopCount).setOnComplete(() =>
            {
                ActCancel(a_Target);
            });
    }

	public void ActShakeHorizontal( GameObject target, float factor, float period, float time)
    {
		float pos = target.transform.localPosition.x;
		float shakePos = pos + factor;

		// Same up, down and back curve on X, repeated forever with period seconds per cycle; for
		// example, pos = 10 and factor = 5 swings between 15 and 5.
		AnimationCurve curve = new AnimationCurve( new Keyframe( 0.0f, 0.0f), new Keyframe( 0.25f, 1.0f ), new Keyframe( 0.75f, -1.0f ),  new Keyframe( 1.0f, 0.0f ) );

		var shakeTween = LeanTween.moveLocalX( target, shakePos, period).setEase( curve).setLoopClamp( ).setRepeat(-1);

		// Each update moves the shake tween's target from shakePos toward pos, shrinking the swing
		// to nothing by the end of time. The completion then cancels the endless shake.
		LeanTween.value( target, shakePos, pos, time).setEase( LeanTweenType.easeOutQuad).setOnUpdate((float val) => 
	    {
				shakeTween.setTo( new Vector3( val, 0.0f, 0.0f));
		}).setOnComplete( () =>
        {
				ActCancel( target );
		});
	}

    public void ActZoomIn(GameObject a_Target, Vector3 a_TargetPos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        if (a_IsLocal == true)
        {
            // In the local case, the UI camera's orthographic size is tweened from its current
            // value to 0.2. At the same time the target moves to a_TargetPos with X and Y negated,
            // both over a_Time with the same delay and ease.
            Camera camera = TSingleton<CS2DAssetManager>.Instance.UICamera2D;

            LeanTween.value(camera.gameObject, camera.orthographicSize, 0.2f, a_Time).setDelay(a_Delay).setEase(a_Type).setOnUpdate((float val) =>
            {
                camera.orthographicSize = val;

            }).setOnComplete(() =>
            {
                ActCancel(camera.gameObject);
            });

            // Z is kept as given and only X and Y are mirrored, so (40, -10, 0) becomes (-40, 10,
            // 0).
            Vector3 targetPos = new Vector3(-a_TargetPos.x, -a_TargetPos.y, a_TargetPos.z);
            LeanTween.moveLocal(a_Target, targetPos, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(() =>
            {
                ActCancel(camera.gameObject);
            });
        }
    }

    public void ActZoomOut(GameObject a_Target)
    {
    }

    public void ActMoveYSingle(UIToggle a_Toggle, bool a_IsOn, float a_PosY, float a_Time, float a_Delay)
    {
        if (a_Toggle != null)
        {

            // Nothing happens when the toggle already holds a_IsOn, so repeated calls with the
            // same state don't restart the move; otherwise the value is set before the move
            // starts.
            if (a_Toggle.value != a_IsOn)
            {
                a_Toggle.value = a_IsOn;

                LeanTween.cancel(a_Toggle.gameObject);
                LeanTween.moveLocalY(a_Toggle.gameObject, a_PosY, a_Time).setDelay(a_Delay).setEase(LeanTweenType.easeOutExpo);				

            }
        }

    }

    public void ActMoveYChildrens(Transform a_TransParent, float a_PosY, float a_Time, float a_Delay, float a_Interval)
    {

        if (a_TransParent != null)
        {
            // The parent is activated if it is inactive, since children of an inactive object are
            // not shown while they move.
            if (a_TransParent.gameObject.activeSelf == false)
            {
                a_TransParent.gameObject.SetActive(true);
            }

            for (int i = 0; i < a_TransParent.childCount; i++)
            {
                Transform trans = a_TransParent.GetChild(i);

                // Each child is first snapped to local Y = 0 so every run starts from the same
                // place, then moved to a_PosY.
                trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);

                LeanTween.cancel(trans.gameObject);
                // Starts are staggered by index: with a_Delay = 0.1 and a_Interval = 0.05, the
                // third child (i = 2) starts after 0.2 seconds.
                LeanTween.moveLocalY(trans.gameObject, a_PosY, a_Time).setDelay(a_Delay + (i * a_Interval)).setEase(LeanTweenType.easeOutExpo);
            }

        }
    }
    /// <summary>
    /// Returns the first-leg destination for the two-leg moves. Locally it is -m_Distance for
    /// positive values and +m_Distance for negative ones, so 100 gives -30 and -50 gives 30.
    /// Otherwise adj is a_Value * 0.1, so 20 gives -30 * 2 = -60 and -20 gives 30 * -2 = -60. A
    /// value of 0 returns 0 in both cases.
    /// </summary>
    private float GetDirectionValue(bool a_IsLocal, float a_Value)
    {
        float ret = 0.0f;
        float adj = 1.0f;

        if(a_IsLocal == true)
        {
            adj = 1.0f;
        }
        else
        {
            adj = a_Value * 0.1f;
        }

        if (a_Value > 0)
        {
            ret = m_Distance * -1.0f * adj;
        }
        else if (a_Value < 0)
        {
            ret = m_Distance * adj;
        }

        return ret;
    }

    /// <summary>
    /// Same two legs as the local ActMoveUP path, with both eases supplied by the caller.
    /// </summary>
    public void ActMoveTestVertical(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type1 = LeanTweenType.linear, LeanTweenType a_Type2 = LeanTweenType.linear)
    {
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);
        if (a_IsLocal == true)
        {
            LeanTween.moveLocalY(a_Target, uValue, m_Time).setDelay(a_Delay).setEase(a_Type1).setOnComplete(() =>
            {
                LeanTween.moveLocalY(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type2).setOnComplete(() =>
                {
                    this.ActCancel(gameObject);
                });
            });
        } 
    }

    /// <summary>
    /// Horizontal counterpart of ActMoveTestVertical: local X goes to the GetDirectionValue result
    /// over m_Time, then to a_PosTo over a_Time.
    /// </summary>
    public void ActMoveTestHorizontal(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type1 = LeanTweenType.linear, LeanTweenType a_Type2 = LeanTweenType.linear)
    {
        float uValue = GetDirectionValue(a_IsLocal, a_PosTo);
        if (a_IsLocal == true)
        {
            LeanTween.moveLocalX(a_Target, uValue, m_Time).setDelay(a_Delay).setEase(a_Type1).setOnComplete(() =>
            {
                LeanTween.moveLocalX(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type2).setOnComplete(() =>
                {
                    this.ActCancel(gameObject);
                });
            });
        }
    }

    /// <summary>
    /// Works like ActZoomIn but with the camera supplied by the caller. The orthographic size and
    /// the target's local position are recorded before the tweens run and put back when the move
    /// completes, so the zoom plays and then snaps back.
    /// </summary>
    public void ActZoomInTest(Camera a_Camera, GameObject a_Target, Vector3 a_TargetPos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
    {
        if (a_IsLocal == true)
        {
            Camera camera = a_Camera;

            LeanTween.value(camera.gameObject, camera.orthographicSize, 0.2f, a_Time).setDelay(a_Delay).setEase(a_Type).setOnUpdate((float val) =>
            {
                camera.orthographicSize = val;

            }).setOnComplete(() =>
            {
                ActCancel(camera.gameObject);
            });

            float saveFOV = camera.orthographicSize;
            Vector3 savePos = new Vector3(a_Target.transform.localPosition.x, a_Target.transform.localPosition.y, a_Target.transform.localPosition.z);
            Vector3 targetPos = new Vector3(-a_TargetPos.x, -a_TargetPos.y, a_TargetPos.z);
            LeanTween.moveLocal(a_Target, targetPos, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(() =>
            {
                camera.orthographicSize = saveFOV;
                a_Target.transform.localPosition = savePos;
                ActCancel(camera.gameObject);
            });
        }
    }
}
