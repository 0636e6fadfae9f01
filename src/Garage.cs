/*
 * Shows every car as a model placed on an ellipse, coloured by whether it is owned, and lets the
 * player turn the ring one step left or right. Loading fills tempCars so that slot 0 holds the
 * current car. ChangeCarPage moves every car to its neighbour's spot, and ScaleFrontCar moves
 * DOScaleID to the new front slot. IsRotate turns on only when the front car's enlarge tween
 * finishes, so Update spins only a fully enlarged car.
 */
using DG.Tweening;
using UnityEngine;

public class Garage : MonoBehaviour {
	public const float changTime = Consts.ChangTime;
	public const float scaleSize = 2.1f;
	public Vector3 centerPos = new Vector3(0f,0f,0f);
	public Material mat_plarform_lock;
	public Material mat_car_lock;
	public Transform GarageGrid;
	public GameObject car;
	private int carCount = 0;
	private GameObject[] tempCars;
	private int DOScaleID = 0;

	private float radiusX = 11f;
	private float radiusY = 8f;
	private float speed = 1f;    //旋转速度
	private bool IsRotate;
	public void Show(){
		this.gameObject.SetActive(true);
		Loading();
	}

	public void Hide(){
		this.gameObject.SetActive(false);
		DestroyAllCars();
	}

	void DestroyAllCars(){
		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and every child is removed.
		for (int i=0;i<GarageGrid.childCount;i++)
		{
			Destroy(GarageGrid.GetChild(i).gameObject);
		}
	}

	void Loading(){
		DOScaleID = 0;
		carCount = Singleton<Game>.Instance.StaticData.CarInfo.Count;
		tempCars = new GameObject[carCount];
		for (int i = 0;i<carCount;i++)
		{
			// Cars are spread evenly on the ellipse. With 4 cars, i = 1 gives angle -π/2, so x =
			// -11 and z = 0. Slot 0 sits at (0, 10, 8).
			float angle = -(i * 1f) / carCount * Mathf.PI * 2;
			//计算椭圆的x坐标
			float x = Mathf.Sin(angle) * radiusX;
			//计算椭圆的z坐标
			float z = Mathf.Cos(angle) * radiusY;
			Vector3 CarPosition = new Vector3(x, 10, z);
			GameObject tempCar = Instantiate(car, CarPosition, Quaternion.identity, GarageGrid);
			// The car ID wraps around the car count. With current car 3 and 5 cars, i = 4 gives 7,
			// which becomes 2.
			int tempCarId = Saver.GetCurrentCarID() + i;
			if (tempCarId >= carCount)
			{
				tempCarId = tempCarId - carCount;
			}
			tempCar.transform.Find("Mesh").GetComponent<MeshFilter>().mesh = tempCar.GetComponent<Car>().car_mesh[tempCarId];
			tempCars[i] = tempCar;
			if (Saver.GetCarOwn(tempCarId))
			{
				tempCars[i].transform.Find("Mesh").GetComponent<MeshRenderer>().material= Resources.Load("Model/Materials/CarMesh/Car" + tempCarId, typeof(Material)) as Material;
				string level = Singleton<Game>.Instance.StaticData.CarInfo[tempCarId + 1].level;
				tempCars[i].transform.Find("platform").GetComponent<Renderer>().material = Resources.Load("Materials/mat_garage_platform_" + level, typeof(Material)) as Material;
			}
			else {
				tempCars[i].transform.Find("Mesh").GetComponent<MeshRenderer>().material=mat_car_lock;
				tempCars[i].transform.Find("platform").GetComponent<Renderer>().material = mat_plarform_lock;
			}
		}
		// Slot 0, the current car, starts as the enlarged front car.
		tempCars[DOScaleID].transform.DOScale(new Vector3(scaleSize, scaleSize, scaleSize), changTime).OnComplete(SetRotate);
    }
	//左滑动还是右滑动
	public void ChangeCarPage(bool isLeft)
	{
		if (isLeft) {
			for (int i = 0; i < carCount; i++) {
				if (i == carCount - 1) {
					// DOMove targets are read from the positions before any of these tweens move,
					// so each car takes its neighbour's old spot.
					tempCars[i].transform.DOMove(tempCars[0].transform.position, changTime);
				}else{
					tempCars[i].transform.DOMove(tempCars[i + 1].transform.position, changTime);
				}
			}
		} else {
			for (int i = 0; i < carCount; i++) {
				if (i == 0) {
					tempCars[i].transform.DOMove(tempCars[tempCars.Length - 1].transform.position, changTime);
				}else{
					tempCars[i].transform.DOMove(tempCars[i-1].transform.position, changTime);
				}
			}
		}
		ScaleFrontCar(isLeft);
	}

	void ScaleFrontCar(bool isLeft){
		IsRotate = false;
		tempCars[DOScaleID].transform.DOScale(Vector3.one, changTime);
		tempCars[DOScaleID].transform.DORotate(Vector3.zero, changTime);
		// Turning right brings car 1 to slot 0's spot, so the index goes up. Turning left brings
		// the last car there, so it goes down. With 5 cars, index 0 turning left becomes 4.
		if (isLeft == false)
        {
			if (DOScaleID == carCount - 1)
				DOScaleID = 0;
			else
				DOScaleID++;
		} else {
			if (DOScaleID == 0)
				DOScaleID = carCount-1;
			else
				DOScaleID--;
		}
		tempCars[DOScaleID].transform.DOScale(new Vector3(scaleSize,scaleSize,scaleSize), changTime).OnComplete(SetRotate);
	}

	void SetRotate(){
		IsRotate = true;
	}

	void Update(){
		if (IsRotate) {
			// Turns the car speed degrees about the Y axis on every frame.
			tempCars[DOScaleID].transform.Rotate(Vector3.up * speed);
		}
	}

	public void BuyCarDone (int id){
		// Uses the id passed in, not the slot's own car ID.
		tempCars[DOScaleID].transform.Find("Mesh").GetComponent<MeshRenderer>().material = Resources.Load("Model/Materials/CarMesh/Car" + id, typeof(Material)) as Material;
		string level = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].level;
		tempCars[DOScaleID].transform.Find("platform").GetComponent<Renderer>().material = Resources.Load("Materials/mat_garage_platform_" + level, typeof(Material)) as Material;

	}
}
