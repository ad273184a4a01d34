/// <summary>
/// Shares one instance of T per type. CreateInstance builds it the first time and then returns it,
/// Inst returns it without building, and DestroyInstance clears it for the next CreateInstance.
/// </summary>
public class Singleton<T> where T : new()
{
    // インスタンスを格納する変数は継承先でも使えるようにprotected
    protected static T m_instance = default(T);  
    
    // 生成メソッド
    public static T CreateInstance() 
    {     
        if (m_instance == null)
        {   
            m_instance = new T();
        }
        return m_instance;
    }
    
    // 取得メソッド
    public static T Inst
    {   
        get
        {
            return m_instance;
        }
    }
    
    // 解放メソッド
    public static void DestroyInstance () 
    {
        m_instance = default(T);
    }
}
