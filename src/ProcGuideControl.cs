/*
 * Draws a tutorial overlay that covers everything but a chosen screen rectangle, points a hand at
 * it and attaches a tip bubble. Start caches the four block pieces' transforms and the first four
 * cover-mesh vertices; ToShow resizes the blocks around the target and moves those vertices, and
 * ToHide restores every cached value. ShowGuide and HideGuide go through the instance stored in
 * Awake, and ShowGuide relies on Start having run, since before it the cached values are defaults
 * and the mesh size is zero.
 */
using UnityEngine;

public class ProcGuideControl : MonoBehaviour
{
    [SerializeField]
    private Camera      m_MainCamera;

    [SerializeField]
    private Transform   m_GuideRoot;
    [SerializeField]
    private MeshFilter  m_CoverMesh;
    [SerializeField]
    private Transform   m_HandNotice;

    [SerializeField]
    private Transform   m_BlockTop;
    [SerializeField]
    private Transform   m_BlockButtom;
    [SerializeField]
    private Transform   m_BlockLeft;
    [SerializeField]
    private Transform   m_BlockRight;

    private static ProcGuideControl     s_ProcGuide = null;

    /// <summary>
    /// Cover mesh extent in its own x and z, from vertices 4 and 6, used to scale guide-root
    /// coordinates onto the mesh.
    /// </summary>
    private float       m_MeshWidth     = 0F;
    private float       m_MeshHeight    = 0F;

    private Vector3     m_OriBlockPos_T     = Vector3.zero;
    private Vector3     m_OriBlockScale_T   = Vector3.one;

    private Vector3     m_OriBlockPos_B     = Vector3.zero;
    private Vector3     m_OriBlockScale_B   = Vector3.one;

    private Vector3     m_OriBlockPos_L     = Vector3.zero;
    private Vector3     m_OriBlockScale_L   = Vector3.one;

    private Vector3     m_OriBlockPos_R     = Vector3.zero;
    private Vector3     m_OriBlockScale_R   = Vector3.one;

    /// <summary>
    /// Vertices 0 to 3 are read in the order TL, BR, TR, BL, which ToShow and ToHide both follow.
    /// </summary>
    private Vector3     m_OriCoverPos_TL    = Vector3.zero;
    private Vector3     m_OriCoverPos_TR    = Vector3.zero;
    private Vector3     m_OriCoverPos_BL    = Vector3.zero;
    private Vector3     m_OriCoverPos_BR    = Vector3.zero;

    void Awake()
    {
        s_ProcGuide = this;

        DontDestroyOnLoad( this.gameObject );

        // Hidden until ShowGuide; ToHide uses this active state to decide whether anything needs
        // restoring.
        m_GuideRoot.gameObject.SetActive( false );
    }

    // Use this for initialization
    void Start()
    {
        m_OriBlockPos_T = m_BlockTop.localPosition;
        m_OriBlockScale_T   = m_BlockTop.localScale;

        m_OriBlockPos_B = m_BlockButtom.localPosition;
        m_OriBlockScale_B   = m_BlockButtom.localScale;

        m_OriBlockPos_L = m_BlockLeft.localPosition;
        m_OriBlockScale_L   = m_BlockLeft.localScale;

        m_OriBlockPos_R = m_BlockRight.localPosition;
        m_OriBlockScale_R   = m_BlockRight.localScale;

        m_OriCoverPos_TL    = m_CoverMesh.mesh.vertices[0];
        m_OriCoverPos_BR    = m_CoverMesh.mesh.vertices[1];
        m_OriCoverPos_TR    = m_CoverMesh.mesh.vertices[2];
        m_OriCoverPos_BL    = m_CoverMesh.mesh.vertices[3];

        m_MeshWidth = m_CoverMesh.mesh.vertices[6].x - m_CoverMesh.mesh.vertices[4].x;
        m_MeshHeight    = m_CoverMesh.mesh.vertices[4].z - m_CoverMesh.mesh.vertices[6].z;
    }

    public static void ShowGuide( Vector3 screenTL , Vector3 screenBR , BubblePos bubblePos , string bubbleTips )
    {
        s_ProcGuide.ToShow( screenTL , screenBR , bubblePos , bubbleTips );
    }

    public static void HideGuide()
    {
        s_ProcGuide.ToHide();
    }

    private void ToShow( Vector3 screenTL , Vector3 screenBR , BubblePos bubblePos , string bubbleTips )
    {
        // Screen corners become guide-root local points; z is then dropped so every piece lies in
        // one plane.
        Vector3 worldTL = m_GuideRoot.InverseTransformPoint( m_MainCamera.ScreenToWorldPoint( screenTL ) );
        Vector3 worldBR = m_GuideRoot.InverseTransformPoint( m_MainCamera.ScreenToWorldPoint( screenBR ) );
        
        worldTL.z   = 0F;
        worldBR.z   = 0F;
        Vector3 worldCenter = ( worldTL + worldBR ) / 2F;
        
        m_GuideRoot.gameObject.SetActive( true );
        
        // 提示手的位置
        m_HandNotice.localPosition  = new Vector3( worldCenter.x + 30F , worldCenter.y - 30F , worldCenter.z );
        
        // 显示区域
        m_BlockTop.localPosition    = m_OriBlockPos_T;
        // With worldTL.y = 100 the top height is 720 - 100 + 1 = 621; with worldBR.y = -50 the
        // bottom height is 720 - 50 + 1 = 671.
        m_BlockTop.localScale   = new Vector3( m_OriBlockScale_T.x , 720F - worldTL.y + 1F , m_OriBlockScale_T.z );
        
        m_BlockButtom.localPosition = m_OriBlockPos_B;
        m_BlockButtom.localScale    = new Vector3( m_OriBlockScale_B.x , 720F + worldBR.y + 1F , m_OriBlockScale_B.z );
        
        // Side blocks are centred on the target and as tall as it; with worldTL = (-200, 100) and
        // worldBR = (100, -50) the left width is 1001, the right 1101, both heights 150.
        m_BlockLeft.localPosition   = new Vector3( m_OriBlockPos_L.x , worldCenter.y , m_OriBlockPos_L.z );
        m_BlockLeft.localScale  = new Vector3( 1200F + worldTL.x + 1F , ( worldTL.y - worldBR.y ) , m_OriBlockScale_L.z  );
        
        m_BlockRight.localPosition  = new Vector3( m_OriBlockPos_R.x , worldCenter.y , m_OriBlockPos_R.z );
        m_BlockRight.localScale = new Vector3( 1200F - worldBR.x + 1F , ( worldTL.y - worldBR.y ) , m_OriBlockScale_R.z );
        
        // 可点击区域
        Vector3[] aryPoints = m_CoverMesh.mesh.vertices;
        
        // The clickable area is the target grown by 30 on every side and scaled onto the mesh;
        // with m_MeshWidth 10 and worldTL.x -200, downWidth is -230 * 10 / 2400, about -0.96. Only
        // x and z change; each vertex keeps its cached y.
        float downWidth     = ( worldTL.x - 30F ) * m_MeshWidth / 2400F;
        float upWidth       = ( worldBR.x + 30F ) * m_MeshWidth / 2400F;
        float downHeight    = ( worldTL.y + 30F ) * m_MeshHeight / 1440F;
        float upHeight      = ( worldBR.y - 30F ) * m_MeshHeight / 1440F;
        
        aryPoints[0]    = new Vector3( downWidth , m_OriCoverPos_TL.y , downHeight );
        aryPoints[1]    = new Vector3( upWidth , m_OriCoverPos_BR.y , upHeight );
        aryPoints[2]    = new Vector3( upWidth , m_OriCoverPos_TR.y , downHeight );
        aryPoints[3]    = new Vector3( downWidth , m_OriCoverPos_BL.y , upHeight );
        
        // Mesh.vertices returns a copy, so the edited array must be assigned back.
        m_CoverMesh.mesh.vertices   = aryPoints;
        
        BubbleTipsControl.AttachBubble( m_GuideRoot , worldCenter , bubblePos , bubbleTips );
    }

    private void ToHide()
    {
        // When already hidden this does nothing, so a second call changes nothing.
        if( m_GuideRoot.gameObject.activeSelf )
        {
            // Everything returns to the values cached in Start, ready for the next ShowGuide.
            m_HandNotice.localPosition  = Vector3.zero;

            m_BlockTop.localPosition    = m_OriBlockPos_T;
            m_BlockTop.localScale       = m_OriBlockScale_T;

            m_BlockButtom.localPosition = m_OriBlockPos_B;
            m_BlockButtom.localScale    = m_OriBlockScale_B;

            m_BlockLeft.localPosition   = m_OriBlockPos_L;
            m_BlockLeft.localScale      = m_OriBlockScale_L;

            m_BlockRight.localPosition  = m_OriBlockPos_R;
            m_BlockRight.localScale     = m_OriBlockScale_R;

            Vector3[] aryPoints = m_CoverMesh.mesh.vertices;
            aryPoints[0]        = m_OriCoverPos_TL;
            aryPoints[1]        = m_OriCoverPos_BR;
            aryPoints[2]        = m_OriCoverPos_TR;
            aryPoints[3]        = m_OriCoverPos_BL;
            m_CoverMesh.mesh.vertices   = aryPoints;

            BubbleTipsControl.DettachBubble();

            m_GuideRoot.gameObject.SetActive( false );
        }
    }
}
