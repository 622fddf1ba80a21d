using LitJson;


// 发起制造完成请求
public class NetData_TankCreateFinish{
	
	/// <summary>
	/// Body for finish, cancel and speed-up; the two ids together pick one queue entry.
	/// </summary>
	public string instance_id;  // 坦克工厂的id
	public string instid; // 订单在造坦克工厂中所在的造坦克队列的id
	public int gold; 	// 1: 花钻石, 0: 等待时间到
}
