using LitJson;

// 发起造坦克请求
public class NetData_TankCreate{

	/// <summary>
	/// Request body for command 1026; the fields are copied into the new queue entry when the
	/// server accepts.
	/// </summary>
	public string instance_id;  // 坦克工厂的id
	public int tempid;	// 坦克图纸id
	public int cnt;		// 坦克数量
}
