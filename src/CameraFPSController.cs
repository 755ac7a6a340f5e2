using UnityEngine;

public class CameraFPSController : MonoBehaviour
{
    public float moveSpeed = 10;
    public float sensitivity = 10;

    private float rotationX;
    private float rotationY;

    void Start()
    {

    }

    void Update()
    {
        // x, y을 입력 방향으로 할당합니다.
        float moveX = Input.GetAxis("Horizontal");
        float moveY = Input.GetAxis("Vertical");

        // 방향 벡터 생성 (좌, 우, 위로 이동하기 위합입니다.)
        Vector3 dir = new Vector3(moveX, 0, moveY);

        dir *= moveSpeed;

        // dir을 객체에 적용합니다.
        transform.Translate(dir * Time.deltaTime);



        // 마우스의 이동 방향을 받아 회전에 일정 값을 곱합니다.
        float mouseX = 0;
        float mouseY = 0;
        // 마우스 버튼이 눌려져 있는경우만
        if (Input.GetMouseButton(0))
        {
            mouseX = Input.GetAxis("Mouse X");
            mouseY = Input.GetAxis("Mouse Y");
        }

        // 카메라 회전에 적용시킬 추가 각도 입니다.
        rotationY += mouseX * sensitivity * Time.deltaTime;
        rotationX += mouseY * sensitivity * Time.deltaTime;

        // 상하 카메라 회전 제한 각도 (-90도 ~ 90도 제한)
        rotationY %= 360;
        rotationX %= 360;

        if (rotationX > 90f)
        {
            rotationX = 90f;
        }
        if (rotationX < -90f)
        {
            rotationX = -90f;
        }


        // 카메라 회전 양쪽 축 값을 통합하여 Vector3 타입으로 카메라 방향 회전 값을 저장합니다.
        Vector3 camAngle = new Vector3(-rotationX, rotationY, 0);

        // 회전시킵니다.
        transform.eulerAngles = camAngle;
    }
}
