<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Masters</title></head>
<body>
    <h1>Masters</h1>
    <p>You have no rights on the screen you opened.</p>
</body>
</html>
