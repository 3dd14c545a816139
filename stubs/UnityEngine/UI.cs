// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems): the state of each element and its events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in m_calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in m_calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int pointerId;
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;

        public void SetNativeSize()
        {
            if (sprite) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : UIBehaviour
    {
        public Texture texture;
    }

    public class Text : UIBehaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Invokes onClick even when the button is inactive or disabled; Unity's Button first
        /// checks IsActive and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class Slider : UIBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;

        /// <summary>Kept between 0 and 1; listeners hear each change.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // The range is fixed at 0 to 1, where Unity clamps to minValue and maxValue and
                // can round to whole numbers.
                value = Mathf.Clamp01(value);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : UIBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn = true;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        /// <summary>
        /// Takes a Mesh; Unity's abstract ModifyMesh takes a VertexHelper.
        /// </summary>
        public abstract void ModifyMesh(Mesh mesh);
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_vertices = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();

        public VertexHelper() { }
        public VertexHelper(Mesh m)
        {
            for (int i = 0; i < m.vertices.Length; i++)
                m_vertices.Add(new UIVertex { position = m.vertices[i], color = i < m.colors32.Length ? m.colors32[i] : new Color32(255, 255, 255, 255) });
            m_indices.AddRange(m.triangles);
        }

        /// <summary>One vertex for each corner of each triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_indices) stream.Add(m_vertices[i]);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (UIVertex v in verts)
            {
                m_indices.Add(m_vertices.Count);
                m_vertices.Add(v);
            }
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.vertices = m_vertices.ConvertAll(v => v.position).ToArray();
            mesh.colors32 = m_vertices.ConvertAll(v => v.color).ToArray();
            mesh.triangles = m_indices.ToArray();
        }

        public void Dispose() { }
    }
}
