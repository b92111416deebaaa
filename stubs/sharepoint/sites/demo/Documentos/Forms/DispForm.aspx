<html>
<head><title>Documentos: elemento</title></head>
<body>
<table>
<tr><td>ID</td><td><span data-sp-options='{"fieldName":"ID"}'></span></td></tr>
<tr><td>Nombre</td><td><span data-sp-options='{"fieldName":"FileLeafRef"}'></span></td></tr>
<tr><td>Titulo</td><td><span data-sp-options='{"fieldName":"Title"}'></span></td></tr>
<tr><td>Modificado por</td><td><span data-sp-options='{"fieldName":"Editor"}'></span></td></tr>
<tr id="idAttachmentsRow"><td>Archivo</td><td class="ms-formbody"></td></tr>
</table>
</body>
</html>
