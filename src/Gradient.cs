/*
 * A UI mesh effect that shades a graphic vertically, from bottomColor at its lowest vertex to
 * topColor at its highest. ModifyMesh copies the mesh into a vertex list, ModifyVertices recolors
 * it, and a fresh VertexHelper writes it back as triangles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;
 
    public override void ModifyMesh(Mesh mesh)
    {
        if (!IsActive())
        {
            return;
        }
 
        List<UIVertex> vertexList = new List<UIVertex>();
        using (var helper = new VertexHelper(mesh))
        {
            helper.GetUIVertexStream(vertexList);
        }
 
        ModifyVertices(vertexList);
 
        using (var helper = new VertexHelper())
        {
            helper.AddUIVertexTriangleStream(vertexList);
            helper.FillMesh(mesh);
        }
    }
 
    public void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive() || vertexList.Count <= 0)
        {
            return;
        }

        // Both bounds start at the first vertex, so the else-if is enough: a value above topY can
        // never also be below bottomY.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;
        int vertexCount = vertexList.Count;
        for (int i = 1; i < vertexCount; ++i)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        // When all vertices share one y the height is zero, and every vertex gets bottomColor.
        float uiElementHeight = topY - bottomY;
        for (int i = 0; i < vertexCount; ++i)
        {
            UIVertex uiVertex = vertexList[i];
            // Color is linear in height: with bottom 0 and top 100, a vertex at 25 gets a color a
            // quarter of the way toward topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, uiElementHeight > 0 ? (uiVertex.position.y - bottomY) / uiElementHeight : 0);
            vertexList[i] = uiVertex;
        }
    }
}
